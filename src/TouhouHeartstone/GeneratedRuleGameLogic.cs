namespace TouhouHeartstone
{
    /// <summary>
    /// A rule that runs at a moment of the game itself (its start or end, a player coming or going).
    /// </summary>
    public class GeneratedRuleGameLogic : GeneratedRuleLogic
    {
        public GameRuleLogicType type;
        public GeneratedRuleGameLogic(GameRuleLogicType type) { this.type = type; }
    }
}
