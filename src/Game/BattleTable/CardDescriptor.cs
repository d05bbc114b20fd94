using TouhouCardEngine;

namespace Game.BattleTable
{
    /// <summary>What the table knows of a card: its id and its owner.</summary>
    public class CardDescriptor
    {
        public int id;
        public Player owner;
    }
}
