// Stand-in for the card engine's history and library namespaces, which the game's files only import.
namespace TouhouCardEngine.Histories
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}

namespace TouhouCardEngine.Libraries
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}
