using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// What kind of card a define is, and what it costs.
    /// </summary>
    public static class CardDefineHelper
    {
        public const string MASTER_TYPE = "Master";
        /// <summary>A master is the hero a player plays as.</summary>
        public static bool isMaster(this CardDefine card) => card.type == MASTER_TYPE;
        /// <summary>The "cost" property; 0 when the card has none.</summary>
        public static int getCost(this CardDefine card) => card.propDict.TryGetValue("cost", out var value) && value != null ? System.Convert.ToInt32(value) : 0;
    }
}
