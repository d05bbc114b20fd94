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
        public DefineReference getDefineRef() => new BuffReference(cardPoolId, id);
    }
}
