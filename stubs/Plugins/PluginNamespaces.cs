// Placeholder for the namespaces of the HSV colour picker, the UMath library and the gallery plugin's MukioPlugins namespace, which the game only imports.
namespace HSVPicker { internal static class HSVPickerLibrary { } }
namespace UMath { internal static class UMathLibrary { } }
namespace MukioPlugins.NativeGallery { internal static class NativeGalleryLibrary { } }
