using System.Collections.Generic;
using TouhouCardEngine;
using TouhouCardEngine.Shared;

namespace Game
{
    /// <summary>
    /// The events that actions are bound to. The game's own card content is not written, so the built-in pool
    /// binds no events to its actions and no event has child events.
    /// </summary>
    public class EventManager : Manager
    {
        public EventReference[] getBuiltinActionBindedEventsRecursive(int actionId)
        {
            return new EventReference[0];
        }
        public void getEventReferenceChildrenNonAlloc(EventReference eventRef, IEnumerable<ICardPoolReference> poolSet, List<EventReference> result)
        {
        }
    }
}
