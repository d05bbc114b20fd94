// Stand-in for the card engine's ActionGraph (smallest form the card pools need; the graph model is issue 7's): its nodes.
using System;
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class ActionGraph
    {
        public Node[] nodeList = Array.Empty<Node>();
        public IEnumerable<Node> nodes => nodeList;
    }
}
