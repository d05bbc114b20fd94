using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Controllers
{
    /// <summary>
    /// A screen the main menu opens that only shows and hides its own object; it starts hidden.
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

    /// <summary>The room a match is set up in: the line the lobby adds (on LAN, where others connect) and the players' names.</summary>
    class RoomCtrl : ScreenCtrl
    {
        [SerializeField] private Text _additionText;
        [SerializeField] private Text _playersText;

        public Task display(RoomData room, string addition, RoomMode mode)
        {
            _additionText.text = addition;
            _playersText.text = string.Join(", ", room.playerDataList.Select(p => p.name));
            return setVisible();
        }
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
