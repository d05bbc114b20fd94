// Stand-in for the card engine's GeneratedEffect: an effect made in the editor, run by its action graph.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class GeneratedEffect
    {
        public string name { get; set; }
        public DefineReference cardDefineRef;
        public DefineReference buffDefineRef;
        public ActionGraph graph = new ActionGraph();
        public Dictionary<string, object> propDict = new Dictionary<string, object>();
        public IEnumerable<ActionGraph> actionGraphList
        {
            get
            {
                if (graph != null) yield return graph;
            }
        }
    }
}
