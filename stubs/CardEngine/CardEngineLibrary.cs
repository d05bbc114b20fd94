// Placeholder for the card engine's namespaces that the game only imports (TouhouCardEngine.Interfaces, .Unclassified.EmbedClasses, TouhouCardEngineDebug).
namespace TouhouCardEngine.Interfaces { internal static class CardEngineLibrary { } }
namespace TouhouCardEngine.Unclassified.EmbedClasses { internal static class CardEngineLibrary { } }
namespace TouhouCardEngineDebug { internal static class CardEngineLibrary { } }
