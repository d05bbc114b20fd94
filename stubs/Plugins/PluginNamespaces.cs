// Placeholder for the namespaces of the HSV colour picker, the UMath, GameCore and SBoxApi libraries and the pooled
// collections package, which the game only imports.
namespace HSVPicker { internal static class HSVPickerLibrary { } }
namespace UMath { internal static class UMathLibrary { } }
namespace GameCore { internal static class GameCoreLibrary { } }
namespace SBoxApi { internal static class SBoxApiLibrary { } }
namespace Collections.Pooled { internal static class PooledLibrary { } }
