// Stand-in for the card engine's graph node: an id, a title and a position in a graph, the type it is stored under, and its ports.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public abstract class Node
    {
        public int id;
        public string title;
        /// <summary>Where the editor shows the node.</summary>
        public float posX, posY;
        public virtual string TypeName => GetType().FullName;
        public ActionGraph graph { get; set; }
        protected readonly List<Port> inputList = new List<Port>();
        protected readonly List<Port> outputList = new List<Port>();

        public T getInputPort<T>(string name) where T : Port => inputList.OfType<T>().FirstOrDefault(p => p.name == name);
        public T getOutputPort<T>(string name) where T : Port => outputList.OfType<T>().FirstOrDefault(p => p.name == name);
        public T[] getInputPorts<T>() where T : Port => inputList.OfType<T>().ToArray();
        public T[] getOutputPorts<T>() where T : Port => outputList.OfType<T>().ToArray();
    }
}
