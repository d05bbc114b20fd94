using System.Threading.Tasks;
using TouhouCardEngine;

namespace Controllers
{
    /// <summary>
    /// A screen the main menu opens that only shows and hides its own object yet; it starts hidden.
    /// </summary>
    class ScreenCtrl : GameObjectCtrl<MainSceneCtrl>
    {
        void Awake()
        {
            gameObject.SetActive(false);
        }

        protected Task show(bool visible = true)
        {
            gameObject.SetActive(visible);
            return Task.CompletedTask;
        }
    }

    /// <summary>The room a match is set up in.</summary>
    class RoomCtrl : ScreenCtrl
    {
        public Task display(RoomData room, string addition, RoomMode mode) => show();
    }

    class ChatCtrl : ScreenCtrl
    {
        public Task hide() => show(false);
    }

    /// <summary>Deck building.</summary>
    class BuildCtrl : ScreenCtrl
    {
        public Task display() => show();
    }

    class ReplayCtrl : ScreenCtrl
    {
        public Task display() => show();
    }

    class PVERoomCtrl : ScreenCtrl
    {
        public Task display() => show();
    }

    // Until LANPanelCtrl.cs, WorkshopCtrl.cs and EditorCtrl.cs build, the menu opens these bare screens
    // under their names; each class below goes when its file is brought into the build.

    class LANPanelCtrl : ScreenCtrl
    {
        public void display(bool online) => show();
    }

    class WorkshopCtrl : ScreenCtrl
    {
        public Task display() => show();
    }

    class EditorCtrl : ScreenCtrl
    {
        public void display(bool switchToView, int cardPoolIndex, bool reloadCardPool) => show();
    }
}
