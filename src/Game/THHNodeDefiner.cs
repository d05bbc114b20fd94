using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// Resolves the actions and events that graph nodes name through the given finders.
    /// </summary>
    public class THHNodeDefiner : INodeDefiner
    {
        readonly ActionDefineFinder _actionFinder;
        readonly EventTriggerTimeFinder _eventFinder;
        public THHNodeDefiner(ActionDefineFinder actionFinder, EventTriggerTimeFinder eventFinder)
        {
            _actionFinder = actionFinder;
            _eventFinder = eventFinder;
        }
        public ActionDefine getActionDefine(DefineReference actionRef, string name) => _actionFinder(actionRef, name);
        public EventDefine getEventDefine(EventReference eventRef) => _eventFinder(eventRef);
    }
}
