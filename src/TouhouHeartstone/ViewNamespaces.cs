// The game's view and effect-view namespaces, which the node library only imports; each needs one type to exist.
// They hold nothing else: a type in them named like an engine type would make the importing files ambiguous.
namespace TouhouHeartstone.View { internal static class ViewNamespace { } }
namespace TouhouHeartstone.View.CardView.Effect { internal static class ViewNamespace { } }
namespace TouhouHeartstone.Effect.CardView { internal static class ViewNamespace { } }
namespace TouhouHeartstone.Effect.BuffView { internal static class ViewNamespace { } }
namespace TouhouHeartstone.Effect.ShowAndCloseAvatar { internal static class ViewNamespace { } }
