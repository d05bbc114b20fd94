// Stand-in for the card engine's reading of the event history: the events in the order they started, the records
// of finished events, and card snapshots taken back to an earlier moment.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    public partial class TriggerManager
    {
        /// <summary>The event running in this flow of work, into which events raised now go as children.</summary>
        readonly AsyncLocal<EventArg> running = new AsyncLocal<EventArg>();

        /// <param name="includeCanceled">Also the stopped events.</param>
        /// <param name="includeUnfinished">Also the events still running.</param>
        public IEventArg[] getRecordedEvents(bool includeCanceled, bool includeUnfinished) => recorded(includeCanceled, includeUnfinished).ToArray();

        public IEventArg[] getRecordedEventsOfDefine(EventReference eventRef, bool includeCanceled, bool includeUnfinished)
        {
            return recorded(includeCanceled, includeUnfinished).Where(e => e.define.cardPoolId == eventRef.cardPoolId && e.define.eventName == eventRef.eventName).ToArray();
        }

        public EventRecord[] getEventRecords(bool includeCanceled, bool includeUnfinished) => recorded(includeCanceled, includeUnfinished).Select(e => new EventRecord(e)).ToArray();

        IEnumerable<EventArg> recorded(bool includeCanceled, bool includeUnfinished)
        {
            lock (records)
                return records.Where(e => (includeCanceled || !e.isCanceled) && (includeUnfinished || e.isFinished)).ToArray();
        }

        /// <summary>Undoes on the snapshot the changes its card had after the state index.</summary>
        public void revertChanges(CardSnapshot snapshot, int stateIndex) => snapshot.revertTo(stateIndex);

        /// <summary>Makes the change, once and once more for each repeat, unless the event was stopped; false when stopped.</summary>
        async Task<bool> makeChange(EventArg eventArg, Func<EventArg, Task> change)
        {
            if (eventArg.isCanceled)
                return false;
            eventArg.time = null;
            for (int i = 0; i <= eventArg.repeatTime; i++)
                await change(eventArg).ConfigureAwait(false);
            eventArg.afterMoment = Card.currentMoment;
            eventArg.time = EventTriggerTimeType.after;
            return true;
        }

        /// <summary>Links the starting event to the one running (as its child) and notes the moment it starts.</summary>
        void begin(EventArg eventArg)
        {
            running.Value?.addChild(eventArg);
            running.Value = eventArg;
            eventArg.beforeMoment = Card.currentMoment;
            eventArg.time = EventTriggerTimeType.before;
        }
    }
}
