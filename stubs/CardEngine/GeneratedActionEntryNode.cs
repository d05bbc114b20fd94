// Stand-in for the card engine's GeneratedActionEntryNode: the entry of an editor-made action's graph; its outputs are the action's inputs.
namespace TouhouCardEngine
{
    public class GeneratedActionEntryNode : Node
    {
        /// <summary>The chain of the action starts at exit; the value outputs carry the inputs the action was given.</summary>
        internal void setPorts(PortDefine[] inputs)
        {
            outputList.Clear();
            outputList.Add(new ControlOutput(this, new PortDefine(typeof(ControlInput), MethodActionDefine.EXIT_PORT)));
            foreach (var port in inputs)
                outputList.Add(new ValueOutput(this, port));
        }
    }
}
