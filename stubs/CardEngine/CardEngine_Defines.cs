// Stand-in for the card engine's define lookups: the card and buff defines of the card pools the game was given.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public partial class CardEngine
    {
        readonly List<CardDefine> cardDefines = new List<CardDefine>();
        readonly List<BuffDefine> buffDefines = new List<BuffDefine>();

        /// <summary>Gives the game the defines of loaded card pools.</summary>
        public void addDefines(IEnumerable<CardDefine> cards, IEnumerable<BuffDefine> buffs = null)
        {
            cardDefines.AddRange(cards ?? Enumerable.Empty<CardDefine>());
            buffDefines.AddRange(buffs ?? Enumerable.Empty<BuffDefine>());
        }

        public CardDefine[] getDefines() => cardDefines.ToArray();

        /// <summary>The card define of the pool with the id; throws <see cref="UnknowDefineException"/> when there is none.</summary>
        public CardDefine getDefine(long cardPoolId, int defineId)
        {
            return cardDefines.FirstOrDefault(d => d.cardPoolId == cardPoolId && d.id == defineId)
                ?? throw new UnknowDefineException(cardPoolId, defineId);
        }

        public CardDefine getDefine(DefineReference reference) => getDefine(reference.cardPoolId, reference.defineId);

        public BuffDefine getBuffDefine(DefineReference reference)
        {
            return buffDefines.FirstOrDefault(d => d.cardPoolId == reference.cardPoolId && d.id == reference.defineId)
                ?? throw new UnknowDefineException(reference.cardPoolId, reference.defineId);
        }
    }
}
