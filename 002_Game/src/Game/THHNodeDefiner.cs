using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// Resolves the actions and events that graph nodes name through the given finders.
    /// </summary>
    public class THHNodeDefiner : INodeDefiner
    {
        readonly ActionDefineFinder actionFinder;
        readonly EventTriggerTimeFinder eventFinder;
        public THHNodeDefiner(ActionDefineFinder actionFinder, EventTriggerTimeFinder eventFinder)
        {
            this.actionFinder = actionFinder;
            this.eventFinder = eventFinder;
        }
        public ActionDefine getActionDefine(DefineReference actionRef, string name) => actionFinder(actionRef, name);
        public EventDefine getEventDefine(EventReference eventRef) => eventFinder(eventRef);
    }
}
