using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Root of the main scene: holds the main manager and the screen controllers.
    /// </summary>
    public partial class MainSceneCtrl : MonoBehaviour
    {
        [SerializeField] private Game.MainManager _game;
        public Game.MainManager game => _game;
        [SerializeField] private MainMenuCtrl _menu;
        internal MainMenuCtrl menu => _menu;
        [SerializeField] private UI.WaitingBlocker _waitingBlocker;
        public UI.WaitingBlocker waitingBlocker => _waitingBlocker;
        [SerializeField] private RoomCtrl _room;
        internal RoomCtrl room => _room;
        [SerializeField] private ChatCtrl _chatCtrl;
        internal ChatCtrl chatCtrl => _chatCtrl;
        [SerializeField] private BuildCtrl _build;
        internal BuildCtrl build => _build;
        [SerializeField] private ReplayCtrl _replay;
        internal ReplayCtrl replay => _replay;
        [SerializeField] private PVERoomCtrl _pveRoom;
        internal PVERoomCtrl pveRoom => _pveRoom;
        [SerializeField] private LANPanelCtrl _lan;
        internal LANPanelCtrl lan => _lan;
        [SerializeField] private WorkshopCtrl _workshop;
        internal WorkshopCtrl workshop => _workshop;
        [SerializeField] private EditorCtrl _editor;
        internal EditorCtrl editor => _editor;

        /// <summary>
        /// The scene opens on the main menu page; the workshop waits hidden until the menu opens it.
        /// </summary>
        void Start()
        {
            game.ui.mainUI.display(game.ui.mainUI.MainMenu);
            menu.display();
            workshop.hide();
        }
    }
}
