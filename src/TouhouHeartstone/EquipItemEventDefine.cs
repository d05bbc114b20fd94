using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A card is equipped to the player's item zone, where it replaces the item before it.</summary>
    public class EquipItemEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public const string CARD = "卡牌";
        public EquipItemEventDefine() : base(0, "装备") { }
    }
}
