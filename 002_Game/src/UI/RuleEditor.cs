using TouhouHeartstone;

namespace UI
{
    /// <summary>
    /// Edits a rule of the pool: its name.
    /// </summary>
    internal class RuleEditor : DefineEditor
    {
        private GeneratedRuleLogic rule => displayInfo.displayObj.ruleLogic;

        protected override string getName() => rule.name;

        protected override void setName(string name)
        {
            rule.name = name;
        }

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
            int index = cardPool.ruleLogicList.FindIndex(r => r.id == rule.id);
            var saved = game.card.cloneRuleLogic(rule.cardPoolId, rule);
            if (index >= 0)
                cardPool.ruleLogicList[index] = saved;
            else
                cardPool.ruleLogicList.Add(saved);
        }
    }
}
