// Stand-in for the card engine's CardDefine: a card of a pool, its type, properties and effects.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public class CardDefine
    {
        public int id;
        public long cardPoolId;
        public string type;
        public string name;
        public Dictionary<string, object> propDict = new Dictionary<string, object>();
        public List<GeneratedEffect> effectList = new List<GeneratedEffect>();
        /// <summary>Values that the card's graphs read from their blackboard.</summary>
        public List<BlackBoardValues> defVar = new List<BlackBoardValues>();
        public CardDefine() { }
        public CardDefine(int id, string type) { this.id = id; this.type = type; }
        public GeneratedEffect[] getGeneratedEffects() => effectList.ToArray();
        /// <summary>The buffs the card's properties and effects name, each once.</summary>
        public BuffReference[] collectBuffReferences() => BuffReferences.collect(propDict, effectList);
        public void ReplaceBuffReference(BuffReference from, BuffReference to) => BuffReferences.replace(propDict, effectList, from, to);
        public DefineReference getDefineRef() => new DefineReference(cardPoolId, id);
        /// <summary>A copy with its own property, effect and variable lists; the effects themselves are shared.</summary>
        public CardDefine Clone()
        {
            var clone = (CardDefine)MemberwiseClone();
            clone.propDict = new Dictionary<string, object>(propDict);
            clone.effectList = effectList.ToList();
            clone.defVar = defVar.Select(v => new BlackBoardValues { key = v.key, value = v.value }).ToList();
            return clone;
        }
    }
}
