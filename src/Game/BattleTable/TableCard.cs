using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>A card shown on the table, a servant on a field or an item in a hand: its face shown or not.</summary>
    public class TableCard : MonoBehaviour
    {
        public bool visible { get; set; }
    }
}
