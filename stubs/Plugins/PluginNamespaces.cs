// Placeholder for the namespaces of the HSV colour picker and the UMath library, which the game only imports.
namespace HSVPicker { internal static class HSVPickerLibrary { } }
namespace UMath { internal static class UMathLibrary { } }
