using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// Root of the main scene: holds the main manager and the screen controllers.
    /// </summary>
    public class MainSceneCtrl : MonoBehaviour
    {
        [SerializeField] Game.MainManager _game;
        public Game.MainManager game => _game;
        [SerializeField] MainMenuCtrl _menu;
        internal MainMenuCtrl menu => _menu;
        [SerializeField] UI.WaitingBlocker _waitingBlocker;
        public UI.WaitingBlocker waitingBlocker => _waitingBlocker;
        [SerializeField] RoomCtrl _room;
        internal RoomCtrl room => _room;
        [SerializeField] ChatCtrl _chatCtrl;
        internal ChatCtrl chatCtrl => _chatCtrl;
        [SerializeField] BuildCtrl _build;
        internal BuildCtrl build => _build;
        [SerializeField] ReplayCtrl _replay;
        internal ReplayCtrl replay => _replay;
        [SerializeField] PVERoomCtrl _pveRoom;
        internal PVERoomCtrl pveRoom => _pveRoom;
        [SerializeField] LANPanelCtrl _lan;
        internal LANPanelCtrl lan => _lan;
        [SerializeField] WorkshopCtrl _workshop;
        internal WorkshopCtrl workshop => _workshop;
        [SerializeField] EditorCtrl _editor;
        internal EditorCtrl editor => _editor;

        /// <summary>
        /// The scene opens on the main menu page.
        /// </summary>
        void Start()
        {
            game.ui.mainUI.display(game.ui.mainUI.MainMenu);
            menu.display();
        }
    }
}
