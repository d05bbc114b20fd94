// Stand-in for the card engine's trigger manager: actions registered on the before and after times of events, run
// around each event the game's rules do, and the record of those events in the order they start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public class TriggerManager
    {
        readonly List<(EventTriggerTime time, Func<EventArg, Task> action)> triggers = new List<(EventTriggerTime, Func<EventArg, Task>)>();
        /// <summary>Every event done so far, oldest first.</summary>
        internal readonly List<EventArg> records = new List<EventArg>();

        /// <summary>Runs the action each time an event of the time's define comes to that time.</summary>
        public void register(EventTriggerTime time, Func<EventArg, Task> action) => triggers.Add((time, action));

        /// <summary>Records the event, runs its before triggers, the change itself, then its after triggers.
        /// The change reads its variables from the event, so a before trigger may change them.</summary>
        public async Task<EventArg> doEvent(EventArg eventArg, Func<EventArg, Task> change)
        {
            records.Add(eventArg);
            await trigger(eventArg, EventTriggerTimeType.before).ConfigureAwait(false);
            await change(eventArg).ConfigureAwait(false);
            await trigger(eventArg, EventTriggerTimeType.after).ConfigureAwait(false);
            return eventArg;
        }

        async Task trigger(EventArg eventArg, EventTriggerTimeType type)
        {
            var time = new EventTriggerTime(eventArg.define, type);
            foreach (var (_, action) in triggers.Where(t => t.time == time).ToArray())
                await action(eventArg).ConfigureAwait(false);
        }
    }
}
