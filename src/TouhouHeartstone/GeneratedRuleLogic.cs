using System.Collections.Generic;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// A rule of a card pool made in the editor: a graph that runs at a moment of the game.
    /// </summary>
    public abstract class GeneratedRuleLogic
    {
        public int id;
        public long cardPoolId;
        public string name;
        public ActionGraph graph = new ActionGraph();
        public Node[] nodeList => graph.nodeList;
        public IEnumerable<ActionGraph> actionGraphList
        {
            get { yield return graph; }
        }
    }
}
