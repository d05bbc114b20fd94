// Placeholder for the namespace of Unity's assertions, which the game only imports.
namespace UnityEngine.Assertions { internal static class UnityAssertions { } }
