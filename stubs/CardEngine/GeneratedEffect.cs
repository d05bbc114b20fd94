// Stand-in for the card engine's GeneratedEffect: an effect made in the editor, run by its action graph, with properties and tags.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public partial class GeneratedEffect : Effect
    {
        public string name { get; set; }
        public ActionGraph graph = new ActionGraph();
        public Dictionary<string, object> propDict = new Dictionary<string, object>();
        /// <summary>Property "tags" lists the effect's tags.</summary>
        public bool hasTag(string tag) => getProp("tags") is IEnumerable tags && tags.Cast<object>().Contains(tag);
        public object getProp(string name) => propDict.TryGetValue(name, out var value) ? value : null;
        public IEnumerable<ActionGraph> actionGraphList
        {
            get
            {
                if (graph != null) yield return graph;
            }
        }
    }
}
