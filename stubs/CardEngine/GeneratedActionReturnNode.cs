// Stand-in for the card engine's GeneratedActionReturnNode: the return of an editor-made action's graph; its inputs are the action's outputs.
namespace TouhouCardEngine
{
    public class GeneratedActionReturnNode : Node
    {
        /// <summary>The chain of the action ends at enter; the value inputs take what the action gives back.</summary>
        internal void setPorts(PortDefine[] outputs)
        {
            inputList.Clear();
            inputList.Add(new ControlInput(this, new PortDefine(typeof(ControlInput), MethodActionDefine.ENTER_PORT)));
            foreach (var port in outputs)
                inputList.Add(new ValueInput(this, port));
        }
    }
}
