// Stand-in for the card engine's running of an effect made in the editor: its graph's chain from the entry node,
// in a flow that holds the card, buff, event and effect it runs for.
using System.Linq;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public partial class GeneratedEffect
    {
        EffectEntryNode entry => graph?.nodes.OfType<EffectEntryNode>().FirstOrDefault();

        Flow createFlow(Card card, Buff buff, EventArg eventArg) => new Flow { card = card, buff = buff, eventArg = eventArg, effect = this };

        /// <summary>Whether the entry's trigger condition holds; an unwired condition holds.</summary>
        public Task<bool> checkCondition(CardEngine game, Card card, Buff buff, EventArg eventArg)
        {
            var source = entry?.getInputPort<ValueInput>(EffectEntryNode.CONDITION_PORT).getSource() as ValueOutput;
            return source == null ? Task.FromResult(true) : game.getValue<bool>(createFlow(card, buff, eventArg), source);
        }

        /// <summary>Runs the chain of the entry, with the targets on the entry's targets output.</summary>
        public Task execute(CardEngine game, Card card, Buff buff, EventArg eventArg, Card[] targets)
        {
            var head = entry?.getOutputPort<ControlOutput>(EffectEntryNode.ACTION_PORT).target;
            if (head == null)
                return Task.CompletedTask;
            var flow = createFlow(card, buff, eventArg);
            flow.setValue(entry.getOutputPort<ValueOutput>(EffectEntryNode.TARGETS_PORT), targets);
            return game.runActions(flow, head);
        }
    }
}
