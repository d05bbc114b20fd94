using System.Linq;
using TouhouCardEngine;
using UnityEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's helpers on action graphs.</summary>
    public static class THHActionGraph
    {
        /// <summary>The smallest rect that holds the positions of the graph's nodes; an empty rect at 0 for no node.</summary>
        public static Rect evaluateGraphRect(ActionGraph graph)
        {
            var nodes = graph.nodes.ToArray();
            if (nodes.Length == 0) return new Rect(0, 0, 0, 0);
            float xMin = nodes.Min(n => n.posX), yMin = nodes.Min(n => n.posY);
            return new Rect(xMin, yMin, nodes.Max(n => n.posX) - xMin, nodes.Max(n => n.posY) - yMin);
        }
    }
}
