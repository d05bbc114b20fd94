using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// What kind of card a define is.
    /// </summary>
    public static class CardDefineHelper
    {
        public const string MASTER_TYPE = "Master";
        /// <summary>A master is the hero a player plays as.</summary>
        public static bool isMaster(this CardDefine card) => card.type == MASTER_TYPE;
    }
}
