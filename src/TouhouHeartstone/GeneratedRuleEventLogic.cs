using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// A rule that runs before or after an event.
    /// </summary>
    public class GeneratedRuleEventLogic : GeneratedRuleLogic
    {
        public EventTriggerTime triggerTime;
        public GeneratedRuleEventLogic(EventTriggerTime triggerTime) { this.triggerTime = triggerTime; }
    }
}
