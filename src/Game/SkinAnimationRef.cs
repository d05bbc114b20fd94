using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// An animation a buff's skin plays at a named moment.
    /// </summary>
    public class SkinAnimationRef : IAnimationRef
    {
        public string key;
        public DefineReference animRef { get; set; }
    }
}
