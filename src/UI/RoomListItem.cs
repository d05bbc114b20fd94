/*
 * Shows one room's data and turns clicks on the item and on its join button into events that carry
 * the item itself, so one handler can serve every item in a list. Awake wires the buttons once,
 * and update can be called again whenever the room changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// One room of the lobby's list: its name, lock and homebrew marks and a join button.
    /// </summary>
    public class RoomListItem : MonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private Text _nameText;
        [SerializeField] private GameObject _lockedImage;
        [SerializeField] private GameObject _homebrewImage;
        [SerializeField] private Button _joinButton;

        public event Action<RoomListItem> onItemClicked;
        public event Action<RoomListItem> onJoinButtonClicked;

        void Awake()
        {
            // The lambda reads the event when the click happens, so handlers added after Awake
            // still fire.
            _button.onClick.AddListener(() => onItemClicked?.Invoke(this));
            _joinButton.onClick.AddListener(() => onJoinButtonClicked?.Invoke(this));
        }

        public void update(RoomItemViewData data)
        {
            _nameText.text = data.roomName;
            _lockedImage.SetActive(data.locked);
            _homebrewImage.SetActive(data.homebrew);
            _joinButton.interactable = data.canJoin;
        }
    }
}
