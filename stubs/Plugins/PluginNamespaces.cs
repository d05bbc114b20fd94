// Placeholder for the namespaces of the HSV colour picker, the UMath, GameCore and SBoxApi libraries, the pooled
// collections package and the gallery plugin's MukioPlugins namespace, which the game only imports.
namespace HSVPicker { internal static class HSVPickerLibrary { } }
namespace UMath { internal static class UMathLibrary { } }
namespace GameCore { internal static class GameCoreLibrary { } }
namespace SBoxApi { internal static class SBoxApiLibrary { } }
namespace Collections.Pooled { internal static class PooledLibrary { } }
namespace MukioPlugins.NativeGallery { internal static class NativeGalleryLibrary { } }
