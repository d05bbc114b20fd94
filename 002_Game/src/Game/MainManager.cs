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
        [SerializeField] FileManager _fileManager;
        public FileManager fileManager => _fileManager;
        [SerializeField] CacheManager _cache;
        public CacheManager cache => _cache;
        [SerializeField] SEManager _seManager;
        public SEManager seManager => _seManager;
        [SerializeField] THHResourceManager _resource;
        [SerializeField] PVEManager _pve;
        public PVEManager pve => _pve;
        [SerializeField] EventManager _eventManager;
        public EventManager eventManager => _eventManager;
        [SerializeField] UIManager _ui;
        public UIManager ui => _ui;
        [SerializeField] CardManager _card;
        public CardManager card => _card;
        [SerializeField] NetworkingManager _network;
        public NetworkingManager network => _network;
        [SerializeField] TutorialManager _tutorial;
        public TutorialManager tutorial => _tutorial;
    }
}
