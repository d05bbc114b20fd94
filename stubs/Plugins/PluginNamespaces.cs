// Placeholder for the namespaces of the HSV colour pickers, the UMath, GameCore and SBoxApi libraries, the pooled
// collections package, DOTween, the SPIAN, AsPackage and Framework libraries and the gallery plugin's MukioPlugins
// namespace, which the game only imports.
namespace HSVPicker { internal static class HSVPickerLibrary { } }
namespace UMath { internal static class UMathLibrary { } }
namespace GameCore { internal static class GameCoreLibrary { } }
namespace SBoxApi { internal static class SBoxApiLibrary { } }
namespace Collections.Pooled { internal static class PooledLibrary { } }
namespace DG.Tweening { internal static class DOTweenLibrary { } }
namespace SPIAN { internal static class SPIANLibrary { } }
namespace AsPackage { internal static class AsPackageLibrary { } }
namespace Framework { internal static class FrameworkLibrary { } }
namespace MukioPlugins.NativeGallery { internal static class NativeGalleryLibrary { } }
