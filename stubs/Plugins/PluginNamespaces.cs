// Placeholder for the namespaces of plugins and libraries that the game only imports (HSV colour pickers, UMath,
// DOTween, and the SPIAN, AsPackage and Framework libraries).
namespace HSVPicker { internal static class HSVPickerLibrary { } }
namespace UMath { internal static class UMathLibrary { } }
namespace Hsv { internal static class HsvLibrary { } }
namespace DG.Tweening { internal static class DOTweenLibrary { } }
namespace SPIAN { internal static class SPIANLibrary { } }
namespace AsPackage { internal static class AsPackageLibrary { } }
namespace Framework { internal static class FrameworkLibrary { } }
