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

        protected Task setVisible(bool visible = true)
        {
            gameObject.SetActive(visible);
            return Task.CompletedTask;
        }
    }

    /// <summary>The room a match is set up in.</summary>
    class RoomCtrl : ScreenCtrl
    {
        public Task display(RoomData room, string addition, RoomMode mode) => setVisible();
    }

    class ChatCtrl : ScreenCtrl
    {
        public Task display(RoomData room) => setVisible();
        public Task hide() => setVisible(false);
    }

    /// <summary>Deck building.</summary>
    class BuildCtrl : ScreenCtrl
    {
        public Task display() => setVisible();
    }

    class ReplayCtrl : ScreenCtrl
    {
        public Task display() => setVisible();
    }

    class PVERoomCtrl : ScreenCtrl
    {
        public Task display() => setVisible();
    }
}
