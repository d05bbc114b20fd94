using System;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game.Defines
{
    /// <summary>
    /// Marks a node type as obsolete, with a hint on what replaces it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class OBSOLETENODEAttribute : Attribute
    {
        public string obsoleteHint;
        public OBSOLETENODEAttribute(string obsoleteHint) { this.obsoleteHint = obsoleteHint; }
    }

    /// <summary>
    /// A node that shows something to the players: it is marked to be shown and its resources to be loaded ahead.
    /// </summary>
    public abstract class ClientDisplayNode : ActionNode
    {
        public bool displayRequested;
        public bool resourcesCached;
        public void requestDisplay() => displayRequested = true;
        public void cacheResources() => resourcesCached = true;
    }

    /// <summary>Runs a piece of display on the players' side.</summary>
    public class EXECUTECLIENT : ClientDisplayNode { }
    /// <summary>Plays a visual effect.</summary>
    public class ACTIVATEPLAYVFX : ClientDisplayNode { }
    /// <summary>Plays a sound.</summary>
    public class PLAYSOUND : ClientDisplayNode { }
    /// <summary>Starts a sound that goes on until stopped.</summary>
    public class ACTIVATEPLAYSOUND : ClientDisplayNode { }
    /// <summary>Stops a sound.</summary>
    public class ENDPLAYSOUND : ClientDisplayNode { }

    /// <summary>
    /// Tests the last position of a stack against a position.
    /// </summary>
    public class ISSTACKLSTPOS : ActionNode
    {
        public class StackVar
        {
            public string tracesVar;
        }
        public BoolOper b;
        public StackVar sv = new StackVar();
        public Position pos;
        public Position isStackLastPositionEquals;
    }
}
