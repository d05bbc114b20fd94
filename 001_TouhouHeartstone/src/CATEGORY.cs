using TouhouCardEngine;

namespace TouhouHeartstone
{
    public static class CATEGORY
    {
        /// <summary>The character card the card belongs to, kept in its "character" property; null for a neutral card.</summary>
        public static DefineReference getCharacterRef(CardDefine card)
        {
            return card.propDict.TryGetValue("character", out var value) ? value as DefineReference : null;
        }
    }
}
