using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// The options a match is played with; a new one holds the defaults.
    /// </summary>
    public class HearthstoneOption
    {
        public int randomSeed;
        public int[] sortedPlayers;
        public bool shuffle = true;
        public float timeoutForInitReplace;
        public float timeoutForTurn;
        public int startGem;
        public int gameRuleMode;
        public CardPoolInfoPack[] cardPools;
    }
}
