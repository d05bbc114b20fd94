using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds the managers of the game; each is a component the scene creates.
    /// </summary>
    public class MainManager : MonoBehaviour
    {
        [SerializeField] LangManager _lang;
        public LangManager lang => _lang;
        /// <summary>
        /// The same language manager under the names other callers use.
        /// </summary>
        public LangManager i18n => _lang;
        public LangManager langManager => _lang;
        [SerializeField] EventManager _eventManager;
        public EventManager eventManager => _eventManager;
        [SerializeField] UIManager _ui;
        public UIManager ui => _ui;
    }
}
