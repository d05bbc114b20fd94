using System.Collections.Generic;
using UI;

namespace Game
{
    /// <summary>
    /// How a buff looks: the keys of its name, description and image in the pool's localized lists, and its animations.
    /// </summary>
    public class BuffSkin
    {
        public int buffId;
        public string nameKey;
        public string descKey;
        public string imagePathKey;
        public PersistentAnimationRef persistentAnimRef;
        public List<SkinAnimationRef> animRefs = new List<SkinAnimationRef>();
        public IEnumerable<SkinAnimationRef> getAllAnimRefs() => animRefs;
        public void addAnimRef(SkinAnimationRef animRef) => animRefs.Add(animRef);
    }
}
