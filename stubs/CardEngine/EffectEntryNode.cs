// Stand-in for the card engine's entry of an effect's graph: the chain the effect runs ("action"), its trigger
// condition ("condition", true when unwired) and the targets it was used on ("targets").
namespace TouhouCardEngine
{
    public abstract class EffectEntryNode : Node
    {
        public const string ACTION_PORT = "action";
        public const string CONDITION_PORT = "condition";
        public const string TARGETS_PORT = "targets";

        protected EffectEntryNode()
        {
            outputList.Add(new ControlOutput(this, new PortDefine(typeof(ControlInput), ACTION_PORT)));
            outputList.Add(new ValueOutput(this, new PortDefine(typeof(Card[]), TARGETS_PORT)));
            inputList.Add(new ValueInput(this, new PortDefine(typeof(bool), CONDITION_PORT)));
        }
    }
}
