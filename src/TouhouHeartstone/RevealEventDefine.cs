using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card is shown to every player.</summary>
    public class RevealEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public RevealEventDefine() : base(0, "揭示") { }
    }
}
