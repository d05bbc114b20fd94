// Stand-in for the card engine's namespaces that the game's files only import: each needs one type to exist.
namespace TouhouCardEngine.Shared.References
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}

namespace TouhouCardEngine.Shared.Transports.Methods
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}

namespace TouhouCardEngine.Unclassified.EmbedClasses
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}

namespace TouhouCardEngineDebug
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}

namespace TouhouCardEngine.Interfaces.Requests
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}

namespace TouhouCardEngine.Interfaces.FlowNodes
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class CardEngineLibrary { }
}
