using System.Collections.Generic;

namespace Game
{
    /// <summary>The keywords and card tags that the card editor and the graph editor offer.</summary>
    public partial class CardManager
    {
        public IEnumerable<string> keywords => keywordInfos.Keys;
        public static IEnumerable<string> cardTags => _cardTagNames.Keys;
    }
}
