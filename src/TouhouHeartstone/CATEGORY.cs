using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>What a card define belongs to.</summary>
    public static class CATEGORY
    {
        /// <summary>The master define of the character the card belongs to, or null.</summary>
        public static DefineReference getCharacterRef(CardDefine card) => card.getProp<DefineReference>(CardDefineHelper.CHARACTER);
    }
}
