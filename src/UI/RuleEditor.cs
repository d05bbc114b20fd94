/*
 * Hooks the editor base up to the rule logic of the displayed object: its name is read and written
 * there, and the same object serves as the graph.
 */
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

        protected override object getGraphObject() => rule;

        protected override void setName(string name)
        {
            rule.name = name;
        }

        protected override void saveToCardPool(Game.CardPool cardPool)
        {
            // Rules already in the pool are matched to the edited one by id, and the value stored
            // is built from the rule's pool id and the rule.
            replaceOrAdd(cardPool.ruleLogicList, r => r.id == rule.id, game.card.cloneRuleLogic(rule.cardPoolId, rule));
        }
    }
}
