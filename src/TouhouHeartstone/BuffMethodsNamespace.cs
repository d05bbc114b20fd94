namespace TouhouHeartstone.Library.BuffMethods
{
    /// <summary>Placeholder so the namespace, which a node-library file imports, exists.</summary>
    internal static class BuffMethodsLibrary { }
}
