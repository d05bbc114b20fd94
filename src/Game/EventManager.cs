using System.Collections.Generic;
using TouhouCardEngine;
using TouhouCardEngine.Shared;

namespace Game
{
    /// <summary>
    /// The events that actions are bound to, and the names of events and their trigger times in the editor's language.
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

        /// <summary>The name of the entry that stands for any event.</summary>
        public string getAnyEventDefineNameForEditor()
        {
            return game.lang._p(StringTable.CONTEXT_EVENT_NAME, "任意事件");
        }

        public string translateEventDefineNameForEditor(EventDefine define)
        {
            return game.lang._p(StringTable.CONTEXT_EVENT_NAME, define.eventName);
        }

        /// <summary>
        /// For example "攻击" before the event gives "攻击时".
        /// </summary>
        public string translateEventTriggerTimeNameForEditor(EventTriggerTime time)
        {
            string template = time.type == EventTriggerTimeType.before ? StringTable.EDITOR_EVENT_NAME_BEFORE_TEMPLATE : StringTable.EDITOR_EVENT_NAME_AFTER_TEMPLATE;
            return game.lang._p(StringTable.CONTEXT_EVENT_NAME, template, game.lang._p(StringTable.CONTEXT_EVENT_NAME, time.eventName));
        }
    }
}
