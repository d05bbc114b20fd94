using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// Something that names an animation define.
    /// </summary>
    public interface IAnimationRef
    {
        DefineReference animRef { get; set; }
    }
}
