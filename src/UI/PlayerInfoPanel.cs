using NitoriNetwork.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Who is logged in, with login when nobody is and logout and edit when someone is.
    /// </summary>
    public class PlayerInfoPanel : MonoBehaviour
    {
        [SerializeField] private Text _nameText;
        [SerializeField] private GameObject _autoLoginState;
        [SerializeField] private Button _loginButton;
        [SerializeField] private Button _logoutButton;
        [SerializeField] private Button _editButton;

        public event Action<PlayerInfoPanel> onLoginButtonClick;
        public event Action<PlayerInfoPanel> onLogoutButtonClick;
        public event Action<PlayerInfoPanel> onEditBtnClick;

        void Awake()
        {
            _loginButton.onClick.AddListener(() => onLoginButtonClick?.Invoke(this));
            _logoutButton.onClick.AddListener(() => onLogoutButtonClick?.Invoke(this));
            _editButton.onClick.AddListener(() => onEditBtnClick?.Invoke(this));
        }

        /// <summary>
        /// Null shows the logged-out state.
        /// </summary>
        public void SetPlayerInfo(PublicBasicUserInfo info)
        {
            _nameText.text = info?.Name ?? "";
            show(false, info == null, info != null);
        }

        /// <summary>
        /// No button is offered until the automatic login ends with SetPlayerInfo.
        /// </summary>
        public void EnterAutoLoginState()
        {
            show(true, false, false);
        }

        void show(bool autoLogin, bool login, bool loggedIn)
        {
            _autoLoginState.SetActive(autoLogin);
            _loginButton.gameObject.SetActive(login);
            _logoutButton.gameObject.SetActive(loggedIn);
            _editButton.gameObject.SetActive(loggedIn);
        }

        public void setInteractable(bool interactable)
        {
            _loginButton.interactable = interactable;
            _logoutButton.interactable = interactable;
            _editButton.interactable = interactable;
        }
    }
}
