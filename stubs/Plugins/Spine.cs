// Stand-in for the Spine animation runtime: the game's files import Spine.Unity and alias Spine.AnimationState, and use neither.
namespace Spine
{
    /// <summary>Placeholder for the aliased type.</summary>
    public class AnimationState { }
}

namespace Spine.Unity
{
    /// <summary>Placeholder so the namespace exists.</summary>
    internal static class SpineLibrary { }
}
