/*
 * Runs the main menu screen. It shows and hides the menu and routes each menu button to another
 * scene controller or page. It also runs the account flows against game.network: login, guest and
 * Steam login, registration, password recovery and profile edits. Awake subscribes every UI event
 * and network auto-login event once, so display can be called repeatedly without subscribing
 * again. Most account handlers share one pattern: check the input locally and stop with a panel
 * message, then call startWaiting, await the network call and call stopWaiting in finally. Success
 * refreshes the player info; failure goes through showErrorMessage and often fetches a fresh
 * captcha.
 */
using BJSYGameCore;
using Game;
using BelvoTro.Utilities;
using MukioI18n;
using System.Threading.Tasks;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Controllers
{
    class MainMenuCtrl : GameObjectCtrl<MainSceneCtrl>
    {
        /// <summary>
        /// Each TranslateMsg constant is passed to lang._ or game.lang._ before it is displayed, so
        /// the text shown follows the current language.
        /// </summary>
        [TranslateMsg]
        const string GUEST_LOGIN_FAILED = "游客登录失败，服务器压力过大";

        [TranslateMsg]
        const string NETMANAGER_EMAIL_NULL = "邮箱不能为空";

        [TranslateMsg]
        const string NETMANAGER_NICKNAME_NULL = "昵称不能为空";

        [TranslateMsg]
        const string NETMANAGER_PASSWORD_ERROR = "两次输入的密码不匹配";

        [TranslateMsg]
        const string NETMANAGER_RECOVER_CODE_NULL = "密码找回代码不能为空";

        [TranslateMsg]
        const string NETMANAGER_USERNAME_NULL = "用户名不能为空";

        [TranslateMsg]
        const string NETMANAGER_EDIT_NICKNAME_SUCCESSFULLY = "修改昵称成功。";

        [TranslateMsg]
        const string NETMANAGER_EDIT_PASSWORD_SUCCESSFULLY = "修改密码成功。";

        [TranslateMsg]
        const string STEAMBINDING_DESC = "当前Steam账号并未与BelvoTro帐号绑定，使用Steam账号信息注册一个帐号吗？" +
            "（您也可以在登录BelvoTro账号后在帐号编辑页面中绑定Steam帐号。）";

        [TranslateMsg]
        const string STEAMBINDING_CREATE_ACCOUNT = "创建账号";

        [TranslateMsg]
        const string STEAMBINDING_NOT_REGISTERED = "当前Steam账号并未注册BelvoTro帐号，使用Steam账号信息注册一个帐号吗？\n";

        [TranslateMsg]
        const string STEAMBINDING_BOND = "已绑定";

        [TranslateMsg]
        const string STEAMBINDING_UNBOND = "未绑定";

        [TranslateMsg]
        const string STEAMBINDING_BOND_SUCCESSFULLY = "成功绑定Steam帐号。";

        [TranslateMsg]
        const string STEAMBINDING_UNBOND_SUCCESSFULLY = "成功解绑Steam帐号。";

        [TranslateMsg]
        const string STEAMBINDING_GETTING_STATE = "获取中...";

        [TranslateMsg]
        const string LOGIN_STATE_INVALID_TITLE = "登录状态失效";

        [TranslateMsg]
        const string LOGIN_STATE_INVALID_DESC = "登录状态失效，请重新进行登录";

        /// <summary>
        /// May be left unassigned; OnEnable and OnDisable use null-conditional calls on it.
        /// </summary>
        [SerializeField]
        DebugLabelEntrance debugEntrance;

        [SerializeField]
        UI.MainMenu _ui;

        /// <summary>
        /// Selects which panel showAccountPanel makes visible, and which panel startWaiting,
        /// stopWaiting and showErrorMessage act on. PlayerInfo has no visibility switch in
        /// showAccountPanel and no message target in showErrorMessage.
        /// </summary>
        enum AccountPanel
        {
            Login,
            Register,
            Recover,
            PlayerInfo,
            PlayerInfoEdit,
            RegisterViaSteam
        }

        /// <summary>
        /// Re-run each time the menu is shown, so tutorial marks, Steam availability and the
        /// remembered account reflect the state at that moment.
        /// </summary>
        public void display()
        {
            gameObject.SetActive(true);
            _ui.pveButton.gameObject.SetActive(false);
            _ui.pveButton.setNewMarkVisible(!game.tutorial.isTutorialClosed(TutorialID.PVE));
            _ui.buildButton.setNewMarkVisible(!game.tutorial.isTutorialClosed(TutorialID.Build));
            // Steam controls on the login and profile-edit panels are enabled only when
            // SteamManager reports a valid Steam session.
            _ui.setLoginSteamButtonsValid(SteamManager.isValid);
            _ui.setPlayerEditPanelSteamValid(SteamManager.isValid);
            bool rememberAccount;
            string rememberedAccount;
            // Reads whether remembering is switched on and the stored account name, then pre-fills
            // the login panel with both.
            game.network.loadRememberAccount(out rememberAccount, out rememberedAccount);
            _ui.setLoginContent(rememberAccount, rememberedAccount);
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Clears the network layer's user info first, so updatePlayerInfo then displays the
        /// cleared state.
        /// </summary>
        public void clearUserInfo()
        {
            game.network.clearUserInfo();
            updatePlayerInfo();
        }

        public void showUnauthorizedDialog()
        {
            string title = lang._(LOGIN_STATE_INVALID_TITLE);
            string desc = lang._(LOGIN_STATE_INVALID_DESC);
            game.ui.dialog.ShowConfirm(title, desc);
        }

        /// <summary>
        /// Follows gameObject.SetActive in display and hide, so the debug entrance is enabled only
        /// while the menu object is active.
        /// </summary>
        void OnEnable()
        {
            debugEntrance?.setEnabled(true);
        }

        void OnDisable()
        {
            debugEntrance?.setEnabled(false);
        }

        /// <summary>
        /// Starts with all account panels hidden and no player info shown, until auto-login reports
        /// back through onAutoLoginFinishedCallback.
        /// </summary>
        protected void Awake()
        {
            hideAccountPanels();
            _ui.setPlayerInfo(null);

            _ui.onPVEButtonClick += onEntryPVEMode;
            _ui.onVsBotButtonClick += onClickVsBotButton;
            _ui.onBuildCardButtonClick += onBuildButtonClick;
            _ui.onEditorButtonClick += onEditorButtonClick;
            _ui.onReplayButtonClick += onReplayButtonClickedCallback;
            _ui.onLanButtonClick += onLanButtonClickedCallback;
            _ui.onServerButtonClick += onServerButtonClickedCallback;
            _ui.onWorkshopButtonClick += onWorkshopButtonClick;
            _ui.onQuitButtonClick += onQuitButtonClickedCallback;
            _ui.onAboutButtonClick += onAboutButtonClickedCallback;
            _ui.onSettingButtonClick += onSettingButtonClickedCallback;
            _ui.onNewsButtonClick += onNewsButtonClickedCallback;
            _ui.onRegisterCaptchaClick += onRegisterPanelCaptchaClickedCallback;
            _ui.onRegisterConfirmClick += onRegisterPanelConfirmClickedCallback;
            _ui.onRegisterEULAClick += onRegisterPanelEULAClickedCallback;
            _ui.onRegisterBackClick += onRegisterPanelBackClickedCallback;
            _ui.onRegisterViaSteamConfirmClick += onRegisterViaSteamPanelConfirmClickedCallback;
            _ui.onLoginRememberAccountValueChanged += onLoginPanelRememberAccountValueChangedCallback;
            _ui.onLoginRegisterClick += onLoginPanelRegisterClickedCallback;
            _ui.onLoginCaptchaClick += onLoginPanelCaptchaClickedCallback;
            _ui.onLoginClick += onLoginPanelLoginClickedCallback;
            _ui.onLoginGuestLoginClick += onLoginPanelGuestLoginClickedCallback;
            _ui.onLoginRecoverClick += onLoginPanelRecoverClickedCallback;
            _ui.onLoginSteamLoginClick += onLoginPanelSteamLoginClickedCallback;
            _ui.onPlayerInfoLoginClick += onPlayerInfoLoginClickedCallback;
            _ui.onPlayerInfoLogoutClick += onPlayerInfoLogoutClickedCallback;
            _ui.onPlayerInfoEditClick += onPlayerInfoEditClickedCallback;
            _ui.onRecoverCommitClick += onRecoverPanelCommitClickedCallback;
            _ui.onRecoverCloseClick += onRecoverPanelCloseClickedCallback;
            _ui.onRecoverBackClick += onRecoverPanelBackClickedCallback;
            _ui.onRecoverCaptchaClick += onRecoverPanelCaptchaClickedCallback;
            _ui.onPlayerInfoEditNicknameConfirmClick += onPlayerInfoEditNicknameConfirmClickedCallback;
            _ui.onPlayerInfoEditPasswordConfirmClick += onPlayerInfoEditPasswordConfirmClickedCallback;
            _ui.onPlayerInfoEditSteamBindClick += onPlayerInfoEditSteamBindClickedCallback;
            game.network.onAutoLogin += onAutoLoginCallback;
            game.network.onAutoLoginFinished += onAutoLoginFinishedCallback;
            // The try keeps a failed server call from escaping the async lambda, which has no
            // caller to await it; a failure is only logged as a warning.
            game.lang.OnLanguageChange += async () =>
            {
                try
                {
                    // The server language is set before updateUserInfo, so the refreshed user info
                    // is requested after the switch.
                    game.network.setLanguage(game.lang.getLanguage());
                    await game.network.updateUserInfo();
                    updatePlayerInfo();
                }
                catch (System.Exception e)
                {
                    Debug.LogWarning($"切换服务器语言时出现错误：{e}");
                }
            };
        }

        /// <summary>
        /// The local room must exist before CurrentRoom is read. The room is then capped at two
        /// players, given a HearthstoneOption, and opened in Local mode with an empty second
        /// argument.
        /// </summary>
        async void onClickVsBotButton()
        {
            string playerName = game.lang._("本地玩家");
            await scene.game.network.createLocalRoom(playerName);
            var room = scene.game.network.logic.CurrentRoom;
            room.maxPlayerCount = 2;
            var option = new TouhouHeartstone.HearthstoneOption();
            RoomDataPropName.setOption(room, option);
            hide();
            await scene.room.display(room, string.Empty, RoomMode.Local);
            await scene.chatCtrl.hide();
        }

        void onBuildButtonClick()
        {
            hide();
            scene.build.display();
        }

        async void onReplayButtonClickedCallback()
        {
            hide();
            await scene.replay.display();
        }

        /// <summary>
        /// Passing false to lan.display gives the LAN view; the server button passes true and
        /// requires a login first.
        /// </summary>
        void onLanButtonClickedCallback()
        {
            main.display(main.NetworkingPage);
            scene.lan.display(false);
        }

        /// <summary>
        /// Without a login the workshop stays closed and the login panel opens instead, which also
        /// fetches a login captcha.
        /// </summary>
        async void onWorkshopButtonClick()
        {
            if (game.network.logic.Logined)
            {
                hide();
                await scene.workshop.display();
            }
            else
            {
                await showAccountPanel(AccountPanel.Login);
            }
        }

        async void onServerButtonClickedCallback()
        {
            if (game.network.logic.Logined)
            {
                main.display(main.NetworkingPage);
                scene.lan.display(true);
            }
            else
            {
                await showAccountPanel(AccountPanel.Login);
            }
        }

        void onQuitButtonClickedCallback()
        {
            Application.Quit();
        }

        // 关于
        void onAboutButtonClickedCallback()
        {
            main.display(main.AboutPage);
        }

        void onSettingButtonClickedCallback()
        {
            main.display(main.SettingPage);
        }

        void onNewsButtonClickedCallback()
        {
            _ui.setNewsVisible(true);
        }

        /// <summary>
        /// The PVE room is awaited before the menu hides, whereas build, replay and editor hide the
        /// menu first.
        /// </summary>
        async void onEntryPVEMode()
        {
            await scene.pveRoom.display();
            hide();
        }

        void onEditorButtonClick()
        {
            hide();
            scene.editor.display(true, -1, true);
        }

        /// <summary>
        /// Checks run in order: email, nickname, password, then repeated password; the first
        /// failing check shows its message and the network is never called. Example: email "a@b",
        /// nickname "" shows only the nickname message.
        /// </summary>
        async void onRegisterPanelConfirmClickedCallback(RegisterInfo info)
        {
            _ui.hideRegisterMessage();
            var password = info.password;
            var email = info.email;
            var repeatPassword = info.repeatPassword;
            var nickName = info.nickName;
            if (string.IsNullOrEmpty(email))
            {
                _ui.showRegisterMessage(lang._(NETMANAGER_EMAIL_NULL));
                return;
            }
            if (string.IsNullOrEmpty(nickName))
            {
                _ui.showRegisterMessage(lang._(NETMANAGER_NICKNAME_NULL));
                return;
            }
            if (string.IsNullOrEmpty(password))
            {
                _ui.showRegisterMessage(lang._("密码不能为空"));
                return;
            }
            if (password != repeatPassword)
            {
                _ui.showRegisterMessage(lang._(NETMANAGER_PASSWORD_ERROR));
                return;
            }

            const AccountPanel panel = AccountPanel.Register;
            try
            {
                startWaiting(panel);
                await game.network.register(new Game.AccountInfo(password, email, nickName, game.lang.getLanguage()));
                // On success the Login panel is shown, which requests a fresh login captcha.
                await showAccountPanel(AccountPanel.Login);
            }
            catch (NitoriNetwork.Common.NetClientException e)
            {
                showErrorMessage(panel, e);
                // The new captcha is awaited inside catch, before finally, so the panel stays
                // non-interactive until the image arrives.
                _ui.setRegisterCaptcha(await game.network.getCaptchaImage());
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        /// <summary>
        /// Here the nickname is checked before the email, the reverse of the normal registration
        /// form.
        /// </summary>
        async void onRegisterViaSteamPanelConfirmClickedCallback(RegisterViaSteamInfo info)
        {
            _ui.hideRegisterViaSteamMessage();
            var nickName = info.nickName;
            var email = info.email;
            if (string.IsNullOrEmpty(nickName))
            {
                _ui.showRegisterViaSteamMessage(lang._(NETMANAGER_NICKNAME_NULL));
                return;
            }
            if (string.IsNullOrEmpty(email))
            {
                _ui.showRegisterViaSteamMessage(lang._(NETMANAGER_EMAIL_NULL));
                return;
            }

            const AccountPanel panel = AccountPanel.RegisterViaSteam;
            try
            {
                startWaiting(panel);
                // A Steam web API ticket is requested before registering, and the Steam link call
                // in onPlayerInfoEditSteamBindClickedCallback does the same.
                await SteamManager.getAuthTicketForWebApi();
                await game.network.steamRegister(email, nickName, game.lang.getLanguage());
                // Registration is followed by an immediate Steam login. If that returns false, the
                // panel stays open with no message.
                if (await game.network.steamLogin())
                {
                    updatePlayerInfo();
                    hideAccountPanels();
                }
            }
            catch (System.Exception e)
            {
                showErrorMessage(panel, e);
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        async void onRegisterPanelBackClickedCallback()
        {
            await showAccountPanel(AccountPanel.Login);
        }

        async void onRegisterPanelEULAClickedCallback()
        {
            // Fetches the EULA and privacy policy text from the server each time it is requested.
            string text = await game.network.logic.GetEULAAndPrivacyPolicy();
            _ui.showEULA(text);
        }

        async void onRegisterPanelCaptchaClickedCallback()
        {
            _ui.setRegisterCaptcha(await game.network.getCaptchaImage());
        }

        /// <summary>
        /// Persists only the checkbox state; the account name itself is saved after a successful
        /// login.
        /// </summary>
        void onLoginPanelRememberAccountValueChangedCallback(bool value)
        {
            game.network.saveRememberAccount(value);
        }

        async void onLoginPanelRegisterClickedCallback()
        {
            await showAccountPanel(AccountPanel.Register);
        }

        async void onLoginPanelCaptchaClickedCallback()
        {
            _ui.setLoginCaptcha(await game.network.getCaptchaImage());
        }

        /// <summary>
        /// Only username and password are checked locally; the captcha is sent to the server
        /// unchecked.
        /// </summary>
        async void onLoginPanelLoginClickedCallback(LoginInfo info)
        {
            _ui.hideLoginMessage();
            var username = info.username;
            var password = info.password;
            var rememberUsername = info.rememberUsername;
            if (string.IsNullOrEmpty(username))
            {
                _ui.showLoginMessage(lang._(NETMANAGER_USERNAME_NULL));
                return;
            }
            if (string.IsNullOrEmpty(password))
            {
                _ui.showLoginMessage(lang._("密码不能为空"));
                return;
            }

            const AccountPanel panel = AccountPanel.Login;
            try
            {
                startWaiting(panel);
                if (await game.network.login(username, password))
                {
                    // Saves the username only when remembering is checked; otherwise null is
                    // passed, so no name is kept.
                    game.network.saveRememberedAccount(rememberUsername ? username : null);
                    updatePlayerInfo();
                    hideAccountPanels();
                }
                else
                {
                    // A false result means the server rejected the credentials without throwing.
                    // The login message is shown and a new captcha image is fetched.
                    _ui.showLoginMessage(lang._("邮箱或密码错误"));
                    _ui.setLoginCaptcha(await game.network.getCaptchaImage());
                }
            }
            catch (NitoriNetwork.Common.NetClientException e)
            {
                // Login errors are logged at error level; registration and profile errors use the
                // quieter Debug.Log.
                showErrorMessage(panel, e, logError: true);
                _ui.setLoginCaptcha(await game.network.getCaptchaImage());
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        /// <summary>
        /// A false result from guestLogin shows the guest-login-failed message rather than an
        /// exception text.
        /// </summary>
        async void onLoginPanelGuestLoginClickedCallback()
        {
            _ui.hideLoginMessage();

            const AccountPanel panel = AccountPanel.Login;
            try
            {
                startWaiting(panel);
                if (await game.network.guestLogin())
                {
                    updatePlayerInfo();
                    hideAccountPanels();
                }
                else
                {
                    _ui.showLoginMessage(lang._(GUEST_LOGIN_FAILED));
                }
            }
            catch (NitoriNetwork.Common.NetClientException e)
            {
                showErrorMessage(panel, e, logError: true);
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        async void onLoginPanelRecoverClickedCallback()
        {
            await showAccountPanel(AccountPanel.Recover);
        }

        /// <summary>
        /// No local input is needed; the Steam identity is presumably supplied by the network
        /// layer, and the dialog path is reached only through the exception below.
        /// </summary>
        async void onLoginPanelSteamLoginClickedCallback()
        {
            const AccountPanel panel = AccountPanel.Login;
            try
            {
                startWaiting(panel);
                if (await game.network.steamLogin())
                {
                    updatePlayerInfo();
                    hideAccountPanels();
                }
            }
            catch (System.Exception e)
            {
                // Only a NetClientException whose message is exactly "steamid is not associated"
                // offers Steam registration. Every other failure falls through to
                // showErrorMessage.
                if (e is NitoriNetwork.Common.NetClientException &&
                    e.Message == "steamid is not associated")
                {
                    string title = game.lang._("提示");
                    string message = game.lang._(STEAMBINDING_NOT_REGISTERED);
                    // The question callback runs later, after finally has already called
                    // stopWaiting, and opens the Steam registration panel only if the player
                    // confirms.
                    game.ui.dialog.ShowQuestion(title, message,
                        async () =>
                        {
                            await showAccountPanel(AccountPanel.RegisterViaSteam);
                        });
                }
                else
                {
                    showErrorMessage(panel, e, logError: true);
                }
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        async void onPlayerInfoLoginClickedCallback()
        {
            await showAccountPanel(AccountPanel.Login);
        }

        /// <summary>
        /// Uses the PlayerInfo panel, so only its interactivity changes; showErrorMessage would
        /// have no message area here, so errors are logged instead.
        /// </summary>
        async void onPlayerInfoLogoutClickedCallback()
        {
            const AccountPanel panel = AccountPanel.PlayerInfo;
            try
            {
                startWaiting(panel);
                await game.network.logout();
                updatePlayerInfo();
            }
            catch (System.Exception e)
            {
                Debug.LogError($"登出失败：{e}");
                // When the server reports the session as unauthorized, local user info is cleared
                // anyway, so the menu still ends up logged out.
                if (game.network.checkExceptionUnauthorized(e))
                {
                    clearUserInfo();
                    _ui.setPlayerEditPanelVisible(false);
                }
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        async void onPlayerInfoEditClickedCallback()
        {
            await showAccountPanel(AccountPanel.PlayerInfoEdit);
        }

        /// <summary>
        /// Only the email is required locally; the captcha is forwarded as typed.
        /// </summary>
        async void onRecoverPanelCommitClickedCallback(RecoverInfo info)
        {
            _ui.hideRecoverMessage();
            var email = info.email;
            if (string.IsNullOrEmpty(email))
            {
                _ui.showRecoverMessage(lang._(NETMANAGER_EMAIL_NULL));
                return;
            }

            const AccountPanel panel = AccountPanel.Recover;
            try
            {
                startWaiting(panel);
                if (await game.network.recoverRequest(email, info.captcha))
                {
                    // A true result moves the recover panel to its next stage; false leaves it on
                    // the current stage with no message.
                    _ui.switchRecoverStage(true);
                }
            }
            catch (NitoriNetwork.Common.NetClientException e)
            {
                showErrorMessage(panel, e);
            }
            finally
            {
                stopWaiting(panel);
            }
            // Runs after finally whatever the outcome, including success, so every recover attempt
            // ends with a new captcha image.
            _ui.setRecoverCaptcha(await game.network.getCaptchaImage());
        }

        void onRecoverPanelCloseClickedCallback()
        {
            hideAccountPanels();
        }

        async void onRecoverPanelBackClickedCallback()
        {
            await showAccountPanel(AccountPanel.Login);
        }

        async void onRecoverPanelCaptchaClickedCallback()
        {
            _ui.setRecoverCaptcha(await game.network.getCaptchaImage());
        }

        /// <summary>
        /// An empty nickname stops before any network call.
        /// </summary>
        async void onPlayerInfoEditNicknameConfirmClickedCallback(string nickname)
        {
            _ui.hidePlayerEditMessage();
            if (string.IsNullOrEmpty(nickname))
            {
                _ui.showPlayerEditMessage(lang._(NETMANAGER_NICKNAME_NULL));
                return;
            }

            const AccountPanel panel = AccountPanel.PlayerInfoEdit;
            try
            {
                startWaiting(panel);
                await game.network.changeUserNickname(nickname);
                string message = game.lang._(NETMANAGER_EDIT_NICKNAME_SUCCESSFULLY);
                _ui.showPlayerEditMessage(message);
                updatePlayerInfo();
            }
            catch (NitoriNetwork.Common.NetClientException e)
            {
                // The error text is shown first. If the session is also unauthorized, user info is
                // cleared, the re-login dialog appears and the edit panel closes.
                showErrorMessage(panel, e);
                if (game.network.checkExceptionUnauthorized(e))
                {
                    clearUserInfo();
                    showUnauthorizedDialog();
                    _ui.setPlayerEditPanelVisible(false);
                }
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        /// <summary>
        /// Only the new password is checked for emptiness and matched against the repeat; the old
        /// password goes to the server as typed.
        /// </summary>
        async void onPlayerInfoEditPasswordConfirmClickedCallback(string oldPassword, string newPassword, string repeatPassword)
        {
            _ui.hidePlayerEditMessage();
            if (string.IsNullOrEmpty(newPassword))
            {
                _ui.showPlayerEditMessage(lang._("密码不能为空"));
                return;
            }
            if (newPassword != repeatPassword)
            {
                _ui.showPlayerEditMessage(lang._(NETMANAGER_PASSWORD_ERROR));
                return;
            }

            const AccountPanel panel = AccountPanel.PlayerInfoEdit;
            try
            {
                startWaiting(panel);
                await game.network.changeUserPassword(oldPassword, newPassword);
                string message = game.lang._(NETMANAGER_EDIT_PASSWORD_SUCCESSFULLY);
                _ui.showPlayerEditMessage(message);
                updatePlayerInfo();
            }
            catch (NitoriNetwork.Common.NetClientException e)
            {
                // Unlike the nickname handler, an unauthorized error replaces the panel message
                // with the dialog instead of showing both.
                if (game.network.checkExceptionUnauthorized(e))
                {
                    clearUserInfo();
                    showUnauthorizedDialog();
                    _ui.setPlayerEditPanelVisible(false);
                }
                else
                {
                    showErrorMessage(panel, e);
                }
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        /// <summary>
        /// unbind true calls unlinkSteam directly, while false first gets a Steam web API ticket
        /// and then calls linkSteam.
        /// </summary>
        async void onPlayerInfoEditSteamBindClickedCallback(bool unbind)
        {
            const AccountPanel panel = AccountPanel.PlayerInfoEdit;
            try
            {
                startWaiting(panel);
                bool success;
                if (unbind)
                {
                    success = await game.network.unlinkSteam();
                }
                else
                {
                    await SteamManager.getAuthTicketForWebApi();
                    success = await game.network.linkSteam();
                }
                // A false result leaves the panel without a message and the player info is not
                // refreshed.
                if (success)
                {
                    // Example: unbind = true picks STEAMBINDING_UNBOND_SUCCESSFULLY; unbind =
                    // false picks STEAMBINDING_BOND_SUCCESSFULLY.
                    string message = game.lang._(unbind
                        ? STEAMBINDING_UNBOND_SUCCESSFULLY : STEAMBINDING_BOND_SUCCESSFULLY);
                    _ui.showPlayerEditMessage(message);
                    updatePlayerInfo();
                }
            }
            catch (System.Exception e)
            {
                // All exception types are caught here; unauthorized sessions are handled as in the
                // password handler.
                if (game.network.checkExceptionUnauthorized(e))
                {
                    clearUserInfo();
                    showUnauthorizedDialog();
                    _ui.setPlayerEditPanelVisible(false);
                }
                else
                {
                    showErrorMessage(panel, e);
                }
            }
            finally
            {
                stopWaiting(panel);
            }
        }

        /// <summary>
        /// Invoked through game.network.onAutoLogin, subscribed in Awake, to put the UI into its
        /// auto-login state.
        /// </summary>
        void onAutoLoginCallback()
        {
            _ui.enterAutoLoginState();
        }

        /// <summary>
        /// PlayerPrefs key that records whether the Steam registration offer has been shown.
        /// </summary>
        const string KEY_STEAM_ACCOUNT_NOTED = "SteamAccountNoted";

        /// <summary>
        /// Refreshes player info after every auto-login, successful or not.
        /// </summary>
        void onAutoLoginFinishedCallback(bool success)
        {
            updatePlayerInfo();

            // The offer appears only when auto-login failed, Steam is valid and the flag is still
            // 0 or missing. The flag is set to 1 before the dialog, so even a dismissed offer is
            // not repeated; the next failed launch reads 1 and skips it.
            if (!success && SteamManager.isValid && PlayerPrefs.GetInt(KEY_STEAM_ACCOUNT_NOTED, 0) <= 0)
            {
                PlayerPrefs.SetInt(KEY_STEAM_ACCOUNT_NOTED, 1);
                string title = game.lang._("提示");
                string message = game.lang._(STEAMBINDING_DESC);
                string[] options = new string[]
                {
                    game.lang._(STEAMBINDING_CREATE_ACCOUNT),
                    game.lang._("稍后再说")
                };
                game.ui.dialog.ShowOptions(title, message, options,
                    async index =>
                    {
                        // Option 0 is create account; option 1, later, does nothing.
                        if (index == 0)
                            await showAccountPanel(AccountPanel.RegisterViaSteam);
                    });
            }
        }

        /// <summary>
        /// Hides all five account panels; the player info display itself is left as it is.
        /// </summary>
        void hideAccountPanels()
        {
            _ui.setRegisterPanelVisible(false);
            _ui.setLoginPanelVisible(false);
            _ui.setRecoverPanelVisible(false);
            _ui.setRegisterViaSteamPanelVisible(false);
            _ui.setPlayerEditPanelVisible(false);
        }

        /// <summary>
        /// Makes exactly one of the five panels visible; PlayerInfo leaves all five hidden.
        /// Visibility is set before the captcha await, so the panel appears before its image loads,
        /// and only Login, Register and Recover fetch a captcha.
        /// </summary>
        async Task showAccountPanel(AccountPanel panel)
        {
            _ui.setLoginPanelVisible(panel == AccountPanel.Login);
            _ui.setRegisterPanelVisible(panel == AccountPanel.Register);
            _ui.setRecoverPanelVisible(panel == AccountPanel.Recover);
            _ui.setPlayerEditPanelVisible(panel == AccountPanel.PlayerInfoEdit);
            _ui.setRegisterViaSteamPanelVisible(panel == AccountPanel.RegisterViaSteam);
            switch (panel)
            {
                case AccountPanel.Login:
                    _ui.setLoginCaptcha(await game.network.getCaptchaImage());
                    break;
                case AccountPanel.Register:
                    _ui.setRegisterCaptcha(await game.network.getCaptchaImage());
                    break;
                case AccountPanel.Recover:
                    _ui.setRecoverCaptcha(await game.network.getCaptchaImage());
                    break;
            }
        }

        /// <summary>
        /// Does nothing when not logged in. Otherwise it shows a placeholder with both flags false
        /// while the server is queried, then the bound or unbound text with linked and true.
        /// </summary>
        async Task updatePlayerEditPanelSteamState()
        {
            if (!game.network.logic.Logined)
            {
                return;
            }
            string gettingState = game.lang._(STEAMBINDING_GETTING_STATE);
            _ui.setPlayerEditPanelSteamState(gettingState, false, false);
            bool linked = await game.network.isAccountSteamLinked();
            string answer = game.lang._(linked ? STEAMBINDING_BOND : STEAMBINDING_UNBOND);
            _ui.setPlayerEditPanelSteamState(answer, linked, true);
        }

        /// <summary>
        /// The Steam state query is started without being awaited, so this method returns before
        /// the linked state is displayed.
        /// </summary>
        void updatePlayerInfo()
        {
            try
            {
                _ui.setPlayerInfo(game.network.logic.UserInfo);
                updatePlayerEditPanelSteamState();
            }
            catch (NitoriNetwork.Common.NetClientException)
            {
                // On a NetClientException the player info display is cleared by passing null.
                _ui.setPlayerInfo(null);
            }
        }

        /// <summary>
        /// Must be paired with stopWaiting; every handler here calls stopWaiting in finally, so the
        /// UserAccount blocker task and the panel's interactivity are restored even when the call
        /// throws.
        /// </summary>
        void startWaiting(AccountPanel panel)
        {
            scene.waitingBlocker.addWaitingTask(WaitingTask.UserAccount);
            setPanelInteractable(panel, false);
        }

        void stopWaiting(AccountPanel panel)
        {
            scene.waitingBlocker.removeWaitingTask(WaitingTask.UserAccount);
            setPanelInteractable(panel, true);
        }

        /// <summary>
        /// Every AccountPanel value has its own interactivity setter, including PlayerInfo, which
        /// is used during logout.
        /// </summary>
        void setPanelInteractable(AccountPanel panel, bool interactable)
        {
            switch (panel)
            {
                case AccountPanel.Login:
                    _ui.setLoginPanelInteractable(interactable);
                    break;
                case AccountPanel.Register:
                    _ui.setRegisterPanelInteractable(interactable);
                    break;
                case AccountPanel.Recover:
                    _ui.setRecoverPanelInteractable(interactable);
                    break;
                case AccountPanel.RegisterViaSteam:
                    _ui.setRegisterViaSteamPanelInteractable(interactable);
                    break;
                case AccountPanel.PlayerInfo:
                    _ui.setPlayerInfoInteractable(interactable);
                    break;
                case AccountPanel.PlayerInfoEdit:
                    _ui.setPlayerEditPanelInteractable(interactable);
                    break;
            }
        }

        /// <summary>
        /// logError selects error-level or normal logging; the text shown comes from
        /// game.network.translateNetErrorMessage.
        /// </summary>
        void showErrorMessage(AccountPanel panel, System.Exception e, bool logError = false)
        {
            if (logError)
            {
                Debug.LogError(e);
            }
            else
            {
                Debug.Log(e);
            }
            string message = game.network.translateNetErrorMessage(e);
            switch (panel)
            {
                case AccountPanel.Login:
                    _ui.showLoginMessage(message);
                    break;
                case AccountPanel.Register:
                    _ui.showRegisterMessage(message);
                    break;
                case AccountPanel.Recover:
                    _ui.showRecoverMessage(message);
                    break;
                case AccountPanel.RegisterViaSteam:
                    _ui.showRegisterViaSteamMessage(message);
                    break;
                case AccountPanel.PlayerInfoEdit:
                    _ui.showPlayerEditMessage(message);
                    break;
                // PlayerInfo has no message area, so the error is only logged.
                case AccountPanel.PlayerInfo:
                    break;
            }
        }

        /// <summary>
        /// Shorthand for game.lang, used with the TranslateMsg constants.
        /// </summary>
        LangManager lang
        {
            get { return game.lang; }
        }

        /// <summary>
        /// Looked up through game.ui.getObject on every access rather than cached.
        /// </summary>
        UI.Main main
        {
            get { return game.ui.getObject<UI.Main>(); }
        }
    }
}
