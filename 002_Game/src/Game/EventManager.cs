using TouhouCardEngine;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Names the card engine's events and their trigger times in the editor's language.
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        [SerializeField] MainManager _game;

        public string translateEventDefineNameForEditor(EventDefine define)
        {
            return _game.lang._p(StringTable.CONTEXT_EVENT_NAME, define.eventName);
        }

        /// <summary>
        /// For example "攻击" before the event gives "攻击时".
        /// </summary>
        public string translateEventTriggerTimeNameForEditor(EventTriggerTime time)
        {
            string template = time.type == EventTriggerTimeType.before ? StringTable.EDITOR_EVENT_NAME_BEFORE_TEMPLATE : StringTable.EDITOR_EVENT_NAME_AFTER_TEMPLATE;
            return _game.lang._p(StringTable.CONTEXT_EVENT_NAME, template, _game.lang._p(StringTable.CONTEXT_EVENT_NAME, time.eventName));
        }
    }
}
