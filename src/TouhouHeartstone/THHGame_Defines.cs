using System.Linq;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public static partial class THHGame
    {
        /// <summary>A copy of the define that the game may change.</summary>
        public static CardDefine cloneCardDefine(CardEngine game, CardDefine define)
        {
            return CardDefineHelper.makeEditable(define.Clone());
        }

        /// <summary>One define made of several: a copy of the first, with the effects of all of them in order;
        /// null entries are passed over, and no define at all gives null.</summary>
        public static CardDefine conjoinCardDefines(CardEngine game, CardDefine[] defines)
        {
            var parts = defines.Where(d => d != null).ToArray();
            if (parts.Length == 0)
                return null;
            var conjoined = cloneCardDefine(game, parts[0]);
            conjoined.effectList = parts.SelectMany(d => d.effectList).ToList();
            return conjoined;
        }
    }
}
