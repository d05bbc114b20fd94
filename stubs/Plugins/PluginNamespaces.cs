// Placeholder for the namespaces of plugins and libraries that the game only imports (HSV colour pickers, UMath,
// DOTween, the SPIAN, AsPackage, Framework, GameCore and SBoxApi libraries and the pooled collections package).
namespace HSVPicker { internal static class HSVPickerLibrary { } }
namespace UMath { internal static class UMathLibrary { } }
namespace Hsv { internal static class HsvLibrary { } }
namespace DG.Tweening { internal static class DOTweenLibrary { } }
namespace SPIAN { internal static class SPIANLibrary { } }
namespace AsPackage { internal static class AsPackageLibrary { } }
namespace Framework { internal static class FrameworkLibrary { } }
namespace GameCore { internal static class GameCoreLibrary { } }
namespace SBoxApi { internal static class SBoxApiLibrary { } }
namespace Collections.Pooled { internal static class PooledLibrary { } }
