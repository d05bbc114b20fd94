// Stand-in for the card engine's event course: the event it happened in and the events it raised, whether it was
// stopped, how many more times it repeats, the moments before and after its change, and changing its variables.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public partial class EventArg
    {
        readonly List<(EventTriggerTimeType? time, IEventArg child)> children = new List<(EventTriggerTimeType?, IEventArg)>();

        public IEventArg parent { get; internal set; }
        /// <summary>A stopped event makes no change and has no after triggers.</summary>
        public bool isCanceled { get; set; }
        /// <summary>How many more times the change is made after the first.</summary>
        public int repeatTime { get; set; }
        /// <summary>The card moments (see <see cref="CardSnapshot"/>) when the event started and when its change was done.</summary>
        internal int beforeMoment { get; set; }
        internal int afterMoment { get; set; } = -1;
        internal bool isFinished { get; set; }
        /// <summary>Events raised in the before triggers are before children, in the after triggers after children, and in
        /// the change itself neither (null).</summary>
        internal EventTriggerTimeType? time { get; set; }

        public object getVar(string name) => getVar<object>(name);

        /// <summary>The events raised while this one ran, in the order they started.</summary>
        public IEventArg[] getAllChildEvents() => children.Select(c => c.child).ToArray();
        public IEventArg[] beforeChildrenEvents => children.Where(c => c.time == EventTriggerTimeType.before).Select(c => c.child).ToArray();
        public IEventArg[] afterChildrenEvents => children.Where(c => c.time == EventTriggerTimeType.after).Select(c => c.child).ToArray();

        internal void addChild(EventArg child)
        {
            child.parent = this;
            children.Add((time, child));
        }
    }
}
