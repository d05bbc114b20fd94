using System;
using System.Collections.Generic;
using System.Linq;

namespace UI
{
    /// <summary>
    /// How a card looks: the keys of its name, subname, description and image in the pool's localized lists,
    /// and its sounds.
    /// </summary>
    [Serializable]
    public class CardSkinData
    {
        public static IEnumerable<string> servantCardSkinSoundNames { get; } = new[] { "出场", "攻击", "死亡" };
        public int id;
        public string nameKey;
        public string subnameKey;
        public string descKey;
        public string imagePathKey;
        public List<SkinSoundRef> soundRefs = new List<SkinSoundRef>();
        public void addSoundRef(SkinSoundRef soundRef) => soundRefs.Add(soundRef);
        public SkinSoundRef[] getAllSoundRefs() => soundRefs.ToArray();
        public CardSkinData Clone()
        {
            var clone = (CardSkinData)MemberwiseClone();
            clone.soundRefs = soundRefs.Select(s => new SkinSoundRef(s.name, s.path)).ToList();
            return clone;
        }
    }
}
