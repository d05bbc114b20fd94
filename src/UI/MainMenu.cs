/*
 * Acts as the main menu view: it re-raises clicks from its own buttons and from its login,
 * register, recover, player info, player edit and Steam register panels as its own C# events, and
 * it offers setters that pass visibility, interactability, messages, captcha images and content
 * straight on to those panels. Awake connects every serialized button and panel to a private
 * callback or a lambda, so all references must be assigned before it runs. When a confirm click
 * needs form data, the callback reads that data from its panel at the moment of the click and
 * sends it with the event. Each event is raised with ?. so an event with no subscribers is
 * skipped.
 */
using BJSYGameCore.UI;
using NitoriNetwork.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MainMenu : UIObject
    {
        /// <summary>
        /// Main menu button events carry no data. Each is raised from the matching button's onClick
        /// through a callback connected in Awake.
        /// </summary>
        public event Action onVsBotButtonClick;
        public event Action onPVEButtonClick;
        public event Action onEditorButtonClick;
        public event Action onBuildCardButtonClick;
        public event Action onReplayButtonClick;
        public event Action onLanButtonClick;
        public event Action onServerButtonClick;
        public event Action onWorkshopButtonClick;
        public event Action onAboutButtonClick;
        public event Action onSettingButtonClick;
        public event Action onNewsButtonClick;
        public event Action onQuitButtonClick;

        /// <summary>
        /// Register panel events. onRegisterEULAClick is also raised by the Steam register panel,
        /// so a subscriber cannot tell which panel asked for the EULA.
        /// </summary>
        public event Action onRegisterCaptchaClick;
        /// <summary>
        /// The RegisterInfo is read from the register panel with getRegisterInfo when the confirm
        /// click arrives, not cached beforehand.
        /// </summary>
        public event Action<RegisterInfo> onRegisterConfirmClick;
        public event Action onRegisterEULAClick;
        public event Action onRegisterBackClick;
        /// <summary>
        /// Carries the RegisterViaSteamInfo read from the Steam register panel at click time.
        /// </summary>
        public event Action<RegisterViaSteamInfo> onRegisterViaSteamConfirmClick;

        /// <summary>
        /// Login panel events. The panel's close click has no event here, because Awake hooks it
        /// directly to the panel's own hide.
        /// </summary>
        public event Action<bool> onLoginRememberAccountValueChanged;
        public event Action onLoginRegisterClick;
        public event Action onLoginCaptchaClick;
        /// <summary>
        /// Carries the LoginInfo read from the login panel with getLoginInfo when the login click
        /// arrives.
        /// </summary>
        public event Action<LoginInfo> onLoginClick;
        public event Action onLoginGuestLoginClick;
        public event Action onLoginRecoverClick;
        public event Action onLoginSteamLoginClick;

        /// <summary>
        /// Player info panel events. The panel passes itself to the callbacks, but that argument is
        /// dropped before these are raised.
        /// </summary>
        public event Action onPlayerInfoLoginClick;
        public event Action onPlayerInfoLogoutClick;
        public event Action onPlayerInfoEditClick;

        /// <summary>
        /// Carries the RecoverInfo read from the recover panel when its commit button is clicked.
        /// </summary>
        public event Action<RecoverInfo> onRecoverCommitClick;
        public event Action onRecoverCloseClick;
        public event Action onRecoverBackClick;
        public event Action onRecoverCaptchaClick;

        /// <summary>
        /// Edit panel events are relayed by lambdas in Awake with their arguments unchanged.
        /// </summary>
        public event Action<string> onPlayerInfoEditNicknameConfirmClick;
        /// <summary>
        /// Arguments are the old password, the new password and its repeat, in that order; comparing
        /// them is left to the subscriber.
        /// </summary>
        public event Action<string, string, string> onPlayerInfoEditPasswordConfirmClick;
        /// <summary>
        /// The bool is the argument of the edit panel's onClickSteamBindBtn, passed through as is.
        /// </summary>
        public event Action<bool> onPlayerInfoEditSteamBindClick;

        /// <summary>
        /// Only used by showEULA to display text; no event from it is handled in this class.
        /// </summary>
        [SerializeField]
        private EULAPanel _eulaPanel;

        [SerializeField]
        private PlayerInfoEditPanel _playerInfoEditPanel;

        /// <summary>
        /// Plain Buttons are connected through their onClick directly, while the ButtonIconGlass
        /// fields are connected through their button member.
        /// </summary>
        [SerializeField]
        private Button _vsBotButton;
        [SerializeField]
        private ButtonIconGlass _pveButton;
        [SerializeField]
        private ButtonIconGlass _buildCardButton;
        [SerializeField]
        private Button _replayButton;
        [SerializeField]
        private Button _lanButton;
        [SerializeField]
        private Button _serverButton;
        [SerializeField]
        private Button _workshopButton;
        [SerializeField]
        private Button _newsButton;
        [SerializeField]
        private Button _aboutButton;

        [SerializeField]
        private RegisterPanel _registerPanel;
        [SerializeField]
        private LoginPanel _loginPanel;
        /// <summary>
        /// A public field is serialized by Unity even without the attribute, so it is assigned in
        /// the Inspector like the others.
        /// </summary>
        public RecoverPanel _recoverPanel;

        [SerializeField]
        public NewsPanel _newsPanel;

        [SerializeField]
        private PlayerInfoPanel _playerInfoPanel;

        [SerializeField]
        private Button _settingButton;
        [SerializeField]
        private Button _quitButton;
        [SerializeField]
        private Button _editorButton;
        [SerializeField]
        private RegisterViaSteamPanel _registerViaSteamPanel;

        /// <summary>
        /// Toggles the news panel's GameObject directly, unlike the other panels, which go through
        /// their own Display and hide methods.
        /// </summary>
        public void setNewsVisible(bool visible)
        {
            _newsPanel.gameObject.SetActive(visible);
        }

        /// <summary>
        /// The panel decides how the info is shown; this class only hands it over.
        /// </summary>
        public void setPlayerInfo(PublicBasicUserInfo info)
        {
            _playerInfoPanel.SetPlayerInfo(info);
        }

        public void setPlayerInfoInteractable(bool interactable)
        {
            _playerInfoPanel.setInteractable(interactable);
        }

        /// <summary>
        /// Display and hide belong to the panel; the login, recover and Steam register panels
        /// follow the same pattern.
        /// </summary>
        public void setRegisterPanelVisible(bool visible)
        {
            if(visible)
                _registerPanel.Display();
            else
                _registerPanel.hide();
        }

        public void setRegisterPanelInteractable(bool interactable)
        {
            _registerPanel.setInteractable(interactable);
        }

        /// <summary>
        /// Message show and hide calls go to the register panel's own message area, separate from
        /// the other panels' messages.
        /// </summary>
        public void showRegisterMessage(string message)
        {
            _registerPanel.ShowMessage(message);
        }

        public void hideRegisterMessage()
        {
            _registerPanel.HideMessage();
        }

        /// <summary>
        /// Each captcha setter takes a ready Sprite; fetching or decoding the image is left to the
        /// caller, usually after a captcha click event.
        /// </summary>
        public void setRegisterCaptcha(Sprite image)
        {
            _registerPanel.setCaptcha(image);
        }

        /// <summary>
        /// The EULA text comes from the caller; this class only passes it to the EULA panel.
        /// </summary>
        public void showEULA(string eula)
        {
            _eulaPanel.Show(eula);
        }

        public void setLoginPanelVisible(bool visible)
        {
            if(visible)
                _loginPanel.Display();
            else
                _loginPanel.hide();
        }

        public void setLoginPanelInteractable (bool interactable)
        {
            _loginPanel.setInteractable(interactable);
        }

        public void showLoginMessage(string message)
        {
            _loginPanel.ShowMessage(message);
        }

        public void hideLoginMessage()
        {
            _loginPanel.HideMessage();
        }

        /// <summary>
        /// Only the remember flag and the username are set from here; the panel's third content
        /// argument is always given null.
        /// </summary>
        public void setLoginContent(bool rememberUsername, string username)
        {
            _loginPanel.SetContent(rememberUsername, username, null);
        }

        public void setLoginCaptcha(Sprite image)
        {
            _loginPanel.setCaptcha(image);
        }

        /// <summary>
        /// Switches the login panel's Steam buttons on or off together.
        /// </summary>
        public void setLoginSteamButtonsValid(bool valid)
        {
            _loginPanel.setSteamButtonsValid(valid);
        }

        //找回密码面板
        public void setRecoverPanelVisible(bool visible)
        {
            // Same visibility pattern as the register and login panels, applied to the recover
            // panel.
            if (visible)
                _recoverPanel.Display();
            else
                _recoverPanel.hide();
        }

        public void setRecoverPanelInteractable(bool interactable)
        {
            _recoverPanel.setInteractable(interactable);
        }

        public void showRecoverMessage(string message)
        {
            _recoverPanel.ShowMessage(message);
        }

        public void hideRecoverMessage()
        {
            _recoverPanel.HideMessage();
        }

        public void setRecoverCaptcha(Sprite image)
        {
            _recoverPanel.setCaptcha(image);
        }

        /// <summary>
        /// The bool picks which stage of the recover panel is shown; its meaning is decided by
        /// RecoverPanel.SwitchStage.
        /// </summary>
        public void switchRecoverStage(bool stage)
        {
            _recoverPanel.SwitchStage(stage);
        }

        /// <summary>
        /// The edit panel uses Show and Hide rather than Display and hide like the other panels.
        /// </summary>
        public void setPlayerEditPanelVisible(bool visible)
        {
            if (visible)
                _playerInfoEditPanel.Show();
            else
                _playerInfoEditPanel.Hide();
        }

        public void setPlayerEditPanelInteractable(bool interactable)
        {
            _playerInfoEditPanel.setInteractable(interactable);
        }

        public void showPlayerEditMessage(string message)
        {
            _playerInfoEditPanel.ShowMessage(message);
        }

        public void hidePlayerEditMessage()
        {
            _playerInfoEditPanel.HideMessage();
        }

        public void setPlayerEditPanelSteamValid(bool valid)
        {
            _playerInfoEditPanel.setSteamValid(valid);
        }

        /// <summary>
        /// Passes the status text, the bound state and the button's interactability to the edit
        /// panel in one call.
        /// </summary>
        public void setPlayerEditPanelSteamState(string text, bool binded, bool interactable)
        {
            _playerInfoEditPanel.setSteamState(text, binded, interactable);
        }

        public void setRegisterViaSteamPanelVisible(bool visible)
        {
            if (visible)
                _registerViaSteamPanel.Display();
            else
                _registerViaSteamPanel.hide();
        }

        public void setRegisterViaSteamPanelInteractable(bool interactable)
        {
            _registerViaSteamPanel.setInteractable(interactable);
        }

        public void showRegisterViaSteamMessage(string message)
        {
            _registerViaSteamPanel.ShowMessage(message);
        }

        public void hideRegisterViaSteamMessage()
        {
            _registerViaSteamPanel.HideMessage();
        }

        /// <summary>
        /// Delegates to the player info panel, which decides how the auto-login state looks.
        /// </summary>
        public void enterAutoLoginState ()
        {
            _playerInfoPanel.EnterAutoLoginState();
        }

        protected override void Awake()
        {
            // base.Awake runs first so UIObject's own setup finishes before any handler is
            // attached.
            base.Awake();
            // Each listener is added once here and is not removed in this class. An unassigned
            // reference throws at its line and leaves the rest unconnected.
            _vsBotButton.onClick.AddListener(onVsBotButtonClickCallback);
            _pveButton.button.onClick.AddListener(onPVEButtonClickCallback);
            _buildCardButton.button.onClick.AddListener(onBuildCardButtonClickCallback);
            _replayButton.onClick.AddListener(onReplayButtonClickCallback);
            _quitButton.onClick.AddListener(onQuitButtonClickCallback);
            _aboutButton.onClick.AddListener(onAboutButtonClickCallback);
            _settingButton.onClick.AddListener(onSettingButtonClickCallback);
            _newsButton.onClick.AddListener(onNewsButtonClickCallback);
            _lanButton.onClick.AddListener(onLanButtonClickCallback);
            _serverButton.onClick.AddListener(onServerButtonClickCallback);
            // The workshop button uses an inline lambda instead of a named callback, with the same
            // effect.
            _workshopButton.onClick.AddListener(() => { onWorkshopButtonClick?.Invoke(); });
            _editorButton.onClick.AddListener(onEditorButtonClickCallback);

            // Lambdas read the public event at call time, so subscribers added after Awake are
            // still reached.
            _playerInfoEditPanel.onClickNicknameConfirmBtn += (nickname) => onPlayerInfoEditNicknameConfirmClick?.Invoke(nickname);
            _playerInfoEditPanel.onClickPasswordConfirmBtn += (oldPassword, newPassword, repeatPassword) => onPlayerInfoEditPasswordConfirmClick?.Invoke(oldPassword, newPassword, repeatPassword);
            _playerInfoEditPanel.onClickSteamBindBtn += (unbind) => onPlayerInfoEditSteamBindClick?.Invoke(unbind);

            _registerPanel.onCaptchaClick += onRegisterCaptchaClickCallback;
            _registerPanel.onRegisterClick += onRegisterConfirmClickCallback;
            // The Steam register panel below reuses this EULA callback, which is why both panels
            // raise the same event.
            _registerPanel.onShowEULAClick += onRegisterEULAClickCallback;
            _registerPanel.onLoginClick += onRegisterBackClickCallback;

            _loginPanel.onRememberAccountValueChanged += onLoginRememberAccountValueChangedCallback;
            _loginPanel.onRegisterClick += onLoginRegisterClickCallback;
            _loginPanel.onCaptchaClick += onLoginCaptchaClickCallback;
            _loginPanel.onLoginClick += onLoginClickCallback;
            _loginPanel.onGuestLoginClick += onLoginGuestLoginClickCallback;
            _loginPanel.onRecoverClick += onLoginRecoverClickCallback;
            // Closing the login panel is handled locally by its own hide, with no public event.
            _loginPanel.onCloseClick += _loginPanel.hide;
            _loginPanel.onSteamLoginClick += onLoginSteamLoginClickCallback;

            _recoverPanel.onCommitButtonClick += onRecoverCommitClickCallback;
            _recoverPanel.onCaptchaClick += onRecoverCaptchaClickCallback;
            _recoverPanel.onCloseButtonClick += onRecoverCloseClickCallback;
            _recoverPanel.onBackButtonClick += onRecoverBackClickCallback;

            // These callbacks take the panel as their argument only to match the panel's event
            // signature.
            _playerInfoPanel.onLoginButtonClick += onPlayerInfoLoginClickCallback;
            _playerInfoPanel.onLogoutButtonClick += onPlayerInfoLogoutClickCallback;
            _playerInfoPanel.onEditBtnClick += onPlayerInfoEditClickCallback;

            _registerViaSteamPanel.onRegisterClick += onRegisterViaSteamConfirmClickCallback;
            _registerViaSteamPanel.onShowEULAClick += onRegisterEULAClickCallback;
        }

        private void onAboutButtonClickCallback()
        {
            onAboutButtonClick?.Invoke();
        }

        private void onSettingButtonClickCallback()
        {
            onSettingButtonClick?.Invoke();
        }

        private void onNewsButtonClickCallback()
        {
            onNewsButtonClick?.Invoke();
        }

        private void onQuitButtonClickCallback()
        {
            onQuitButtonClick?.Invoke();
        }

        private void onVsBotButtonClickCallback()
        {
            onVsBotButtonClick?.Invoke();
        }

        private void onPVEButtonClickCallback()
        {
            onPVEButtonClick?.Invoke();
        }

        private void onEditorButtonClickCallback()
        {
            onEditorButtonClick?.Invoke();
        }

        private void onBuildCardButtonClickCallback()
        {
            onBuildCardButtonClick?.Invoke();
        }

        private void onReplayButtonClickCallback()
        {
            onReplayButtonClick?.Invoke();
        }

        private void onLanButtonClickCallback()
        {
            onLanButtonClick?.Invoke();
        }

        private void onServerButtonClickCallback()
        {
            onServerButtonClick?.Invoke();
        }

        private void onRegisterCaptchaClickCallback()
        {
            onRegisterCaptchaClick?.Invoke();
        }

        /// <summary>
        /// Reads the form when the click arrives, so subscribers get the values as they were when
        /// the button was pressed.
        /// </summary>
        private void onRegisterConfirmClickCallback()
        {
            onRegisterConfirmClick?.Invoke(_registerPanel.getRegisterInfo());
        }

        private void onRegisterEULAClickCallback()
        {
            onRegisterEULAClick?.Invoke();
        }

        private void onRegisterBackClickCallback()
        {
            onRegisterBackClick?.Invoke();
        }

        private void onRegisterViaSteamConfirmClickCallback()
        {
            onRegisterViaSteamConfirmClick?.Invoke(_registerViaSteamPanel.getRegisterInfo());
        }

        private void onLoginRememberAccountValueChangedCallback(bool value)
        {
            onLoginRememberAccountValueChanged?.Invoke(value);
        }

        private void onLoginRegisterClickCallback()
        {
            onLoginRegisterClick?.Invoke();
        }

        private void onLoginCaptchaClickCallback()
        {
            onLoginCaptchaClick?.Invoke();
        }

        /// <summary>
        /// The login form is read at click time, the same way the register and recover callbacks
        /// read theirs.
        /// </summary>
        private void onLoginClickCallback()
        {
            onLoginClick?.Invoke(_loginPanel.getLoginInfo());
        }

        private void onLoginGuestLoginClickCallback()
        {
            onLoginGuestLoginClick?.Invoke();
        }

        private void onLoginRecoverClickCallback()
        {
            onLoginRecoverClick?.Invoke();
        }

        private void onLoginSteamLoginClickCallback()
        {
            onLoginSteamLoginClick?.Invoke();
        }

        private void onRecoverCommitClickCallback()
        {
            onRecoverCommitClick?.Invoke(_recoverPanel.getRecoverInfo());
        }

        private void onRecoverBackClickCallback()
        {
            onRecoverBackClick?.Invoke();
        }

        private void onRecoverCloseClickCallback()
        {
            onRecoverCloseClick?.Invoke();
        }

        private void onRecoverCaptchaClickCallback()
        {
            onRecoverCaptchaClick?.Invoke();
        }

        /// <summary>
        /// The panel argument is ignored; subscribers only learn that login was clicked.
        /// </summary>
        private void onPlayerInfoLoginClickCallback(PlayerInfoPanel panel)
        {
            onPlayerInfoLoginClick?.Invoke();
        }

        private void onPlayerInfoLogoutClickCallback(PlayerInfoPanel panel)
        {
            onPlayerInfoLogoutClick?.Invoke();
        }

        private void onPlayerInfoEditClickCallback(PlayerInfoPanel panel)
        {
            onPlayerInfoEditClick?.Invoke();
        }

        /// <summary>
        /// Gives other code direct access to the two glass buttons and the player info panel,
        /// beyond the events above.
        /// </summary>
        public ButtonIconGlass pveButton => _pveButton;

        public ButtonIconGlass buildButton => _buildCardButton;

        public PlayerInfoPanel playerInfoPanel => _playerInfoPanel;
    };


}
