// Stand-in for UnityEngine's UIElements and TextCore namespaces, which the game's files only import: each needs one type to exist.
namespace UnityEngine.UIElements
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class UnityLibrary { }
}

namespace UnityEngine.TextCore
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class UnityLibrary { }
}
