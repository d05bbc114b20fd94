/*
 * Awake hides the password dialog and turns each button into one event, reading the address or
 * password field only at the moment of the click. Room rows are copies of a template made under
 * the room list and kept in a list, so clearRooms destroys just those copies and leaves the
 * template. The other methods only set what is shown, visible or interactable, and the list of
 * rows is the only state the panel keeps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The room lobby's view: the room list, the chosen room's infos, the create, refresh and return
    /// buttons, the address field with its connect button, the online rule list and the password
    /// dialog. Clicks are only passed on as events.
    /// </summary>
    public class LANPanel : MonoBehaviour
    {
        [SerializeField] private RectTransform _roomList;
        [SerializeField] private RoomListItem _roomListItemTemplate;
        [SerializeField] private Text _roomIDText;
        [SerializeField] private Text _roomIPText;
        [SerializeField] private Text _roomDescriptionText;
        [SerializeField] private Image _loadingImage;
        [SerializeField] private Button _refreshButton;
        [SerializeField] private Button _createRoomButton;
        [SerializeField] private Button _returnButton;
        [SerializeField] private InputField _ipInput;
        [SerializeField] private Button _connectButton;
        [SerializeField] private GameObject _roomRuleDropdownList;
        [SerializeField] private Button _customRuleButton;
        [SerializeField] private Button _homebrewRuleButton;
        [SerializeField] private GameObject _passwordDialog;
        [SerializeField] private InputField _passwordInput;
        [SerializeField] private Button _passwordConfirmButton;
        [SerializeField] private Button _passwordCancelButton;

        /// <summary>
        /// Rows made by addRoomItem, so that clearRooms removes exactly them.
        /// </summary>
        private readonly List<RoomListItem> _items = new List<RoomListItem>();

        public event Action onRefreshRoomList;
        public event Action onCreateRoomClicked;
        /// <summary>
        /// Carries the index of the rule in the list: 0 custom, 1 homebrew.
        /// </summary>
        public event Action<int> onCreateRoomDropdownListItemClicked;
        public event Action onReturnButtonClicked;
        /// <summary>
        /// Carries the typed address.
        /// </summary>
        public event Action<string> onConnectButtonClicked;
        /// <summary>
        /// Carries the password field's text when confirm is clicked; the dialog stays open until
        /// HidePasswordDialog is called.
        /// </summary>
        public event Action<string> onConfirmPassword;
        public event Action onCancelPassword;

        void Awake()
        {
            // The dialog starts hidden whatever the scene saved; only ShowPasswordDialog opens it.
            _passwordDialog.SetActive(false);
            _refreshButton.onClick.AddListener(() => onRefreshRoomList?.Invoke());
            _createRoomButton.onClick.AddListener(() => onCreateRoomClicked?.Invoke());
            // The two rule buttons share one event and differ only by the index they pass.
            _customRuleButton.onClick.AddListener(() => onCreateRoomDropdownListItemClicked?.Invoke(0));
            _homebrewRuleButton.onClick.AddListener(() => onCreateRoomDropdownListItemClicked?.Invoke(1));
            _returnButton.onClick.AddListener(() => onReturnButtonClicked?.Invoke());
            // The field is read at the click, not while it is edited, so an empty field sends an
            // empty string.
            _connectButton.onClick.AddListener(() => onConnectButtonClicked?.Invoke(_ipInput.text));
            _passwordConfirmButton.onClick.AddListener(() => onConfirmPassword?.Invoke(_passwordInput.text));
            _passwordCancelButton.onClick.AddListener(() => onCancelPassword?.Invoke());
        }

        public RoomListItem addRoomItem()
        {
            // A copy takes the template's active state, so it is switched on here; the caller
            // fills in the returned row.
            var item = Instantiate(_roomListItemTemplate, _roomList);
            item.gameObject.SetActive(true);
            _items.Add(item);
            return item;
        }

        public void clearRooms()
        {
            // Only rows made by addRoomItem are destroyed. Destroy takes effect at the end of the
            // frame, but the list is emptied at once, so a following addRoomItem starts a fresh
            // list.
            foreach (var item in _items)
                Destroy(item.gameObject);
            _items.Clear();
        }

        /// <summary>
        /// Nulls clear the infos.
        /// </summary>
        public void setRoomInfos(string roomID, string ip, string description)
        {
            _roomIDText.text = roomID ?? "";
            _roomIPText.text = ip ?? "";
            _roomDescriptionText.text = description ?? "";
        }

        public void setLoadingImageVisible(bool visible)
        {
            _loadingImage.gameObject.SetActive(visible);
        }

        public void setCreateRoomButtonInteractable(bool interactable)
        {
            _createRoomButton.interactable = interactable;
        }

        /// <summary>
        /// The address field and its connect button are shown or hidden together.
        /// </summary>
        public void setIPFieldVisible(bool visible)
        {
            _ipInput.gameObject.SetActive(visible);
            _connectButton.gameObject.SetActive(visible);
        }

        public void setRoomRuleDropdownListVisible(bool visible)
        {
            _roomRuleDropdownList.SetActive(visible);
        }

        public void switchRoomRuleDropdownListVisible()
        {
            // Flips on the list's own active flag, so a hidden parent does not change which way it
            // goes.
            _roomRuleDropdownList.SetActive(!_roomRuleDropdownList.activeSelf);
        }

        /// <summary>
        /// Opens with an empty password.
        /// </summary>
        public void ShowPasswordDialog()
        {
            // Cleared before showing, so a password typed for an earlier room is not offered
            // again.
            _passwordInput.text = "";
            _passwordDialog.SetActive(true);
        }

        public void HidePasswordDialog()
        {
            _passwordDialog.SetActive(false);
        }
    }
}
