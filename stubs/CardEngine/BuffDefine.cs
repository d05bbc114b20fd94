// Stand-in for the card engine's BuffDefine: a buff of a pool.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class BuffDefine
    {
        public int id;
        public long cardPoolId;
        public string name;
        public List<BuffExistLimitDefine> existLimitList = new List<BuffExistLimitDefine>();
        public BuffReference getDefineRef() => new BuffReference(cardPoolId, id);
        /// <summary>The buffs the define's values and effects name, each once.</summary>
        public virtual BuffReference[] collectBuffReferences() => new BuffReference[0];
        public virtual void ReplaceBuffReference(BuffReference from, BuffReference to) { }
    }
}
