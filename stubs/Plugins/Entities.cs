// Stand-in for the Entities namespace, which a node-library file imports and uses nothing from.
namespace Entities
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class EntitiesLibrary { }
}
