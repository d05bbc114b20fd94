/*
 * Gives each manager one place to reach the others: the references are assigned to the serialized
 * fields in the scene, and the getters hand them out without creating or looking anything up.
 * Managers find this object through their parents.
 */
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds the managers of the game; each is a component the scene creates.
    /// </summary>
    public class MainManager : MonoBehaviour
    {
        /// <summary>
        /// A single language manager backs lang, i18n and langManager, so all three share the
        /// chosen language.
        /// </summary>
        [SerializeField] private LangManager _lang;
        public LangManager lang => _lang;
        /// <summary>
        /// The same language manager under the names other callers use.
        /// </summary>
        public LangManager i18n => _lang;
        public LangManager langManager => _lang;
        [SerializeField] private FileManager _fileManager;
        public FileManager fileManager => _fileManager;
        [SerializeField] private CacheManager _cache;
        public CacheManager cache => _cache;
        [SerializeField] private SEManager _seManager;
        public SEManager seManager => _seManager;
        [SerializeField] private THHResourceManager _resource;
        [SerializeField] private PVEManager _pve;
        public PVEManager pve => _pve;
        [SerializeField] private EventManager _eventManager;
        public EventManager eventManager => _eventManager;
        [SerializeField] private UIManager _ui;
        public UIManager ui => _ui;
        /// <summary>
        /// Both the editor and the graph editor reach pools through this property.
        /// </summary>
        [SerializeField] private CardManager _card;
        public CardManager card => _card;
        [SerializeField] private NetworkingManager _network;
        public NetworkingManager network => _network;
        [SerializeField] private EditorManager _editor;
        public EditorManager editor => _editor;
        [SerializeField] private TutorialManager _tutorial;
        public TutorialManager tutorial => _tutorial;
    }
}
