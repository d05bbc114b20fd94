/*
 * Awake wraps a GameServer in a ClientLogic that every request below goes through, and forwards
 * its room list changes to onRoomListChanged. Every login, whether by password, guest, Steam or
 * resumed session, passes through loggedIn. On success it stores the new session in PlayerPrefs
 * for the next run's Start. On an unauthorized error it clears both the client's user info and the
 * stored session and returns false. Any other error reaches the caller. Unity runs Awake before
 * Start, so logic exists when the automatic login begins.
 */
using NitoriNetwork.Common;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The game's side of the server connection: account requests, the remembered account and the
    /// session kept in PlayerPrefs, and the login again with that session (or Steam) at start.
    /// </summary>
    public partial class NetworkingManager : Manager
    {
        const string PREF_REMEMBER_ACCOUNT = "RememberAccount";
        const string PREF_REMEMBERED_ACCOUNT = "RememberedAccount";
        const string PREF_SESSION = "Session";

        /// <summary>
        /// Raised only when an automatic login is actually attempted; onAutoLoginFinished always
        /// follows it, with false after an error.
        /// </summary>
        public event Action onAutoLogin;
        public event Action<bool> onAutoLoginFinished;
        public ClientLogic logic { get; private set; }

        void Awake()
        {
            logic = new ClientLogic(new GameServer());
            logic.RoomListChanged += list => onRoomListChanged?.Invoke(list);
        }

        /// <summary>
        /// Logs in with the session of the last run; without one, or when it has expired, with Steam
        /// where Steam runs. Nothing is tried, and no event raised, when neither is there.
        /// </summary>
        async void Start()
        {
            // An absent key gives null, so a first run counts as having no session.
            string session = PlayerPrefs.GetString(PREF_SESSION, null);
            if (string.IsNullOrEmpty(session) && !SteamManager.isValid)
                return;
            onAutoLogin?.Invoke();
            bool success = false;
            try
            {
                // Steam is tried after the session only when loggedIn returned false, that is,
                // after an unauthorized reply. Any other error jumps to the catch, clears the
                // stored session and skips Steam.
                if (!string.IsNullOrEmpty(session))
                    success = await loggedIn(logic.Resume(session));
                if (!success && SteamManager.isValid)
                    success = await steamLogin();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                clearUserInfo();
            }
            onAutoLoginFinished?.Invoke(success);
        }

        /// <summary>
        /// Takes the already started login task so every login kind shares the same saving and
        /// clearing of the session.
        /// </summary>
        async Task<bool> loggedIn(Task login)
        {
            try
            {
                await login;
            }
            catch (NetClientException e) when (checkExceptionUnauthorized(e))
            {
                clearUserInfo();
                return false;
            }
            // Saved after every successful login so the next run can resume it without a password.
            PlayerPrefs.SetString(PREF_SESSION, logic.session);
            return true;
        }

        public void loadRememberAccount(out bool remember, out string account)
        {
            // With no stored value remember is false and account is null.
            remember = PlayerPrefs.GetInt(PREF_REMEMBER_ACCOUNT, 0) != 0;
            account = PlayerPrefs.GetString(PREF_REMEMBERED_ACCOUNT, null);
        }

        public void saveRememberAccount(bool remember)
        {
            PlayerPrefs.SetInt(PREF_REMEMBER_ACCOUNT, remember ? 1 : 0);
        }

        /// <summary>Null forgets the account name.</summary>
        public void saveRememberedAccount(string account)
        {
            if (account == null)
                PlayerPrefs.DeleteKey(PREF_REMEMBERED_ACCOUNT);
            else
                PlayerPrefs.SetString(PREF_REMEMBERED_ACCOUNT, account);
        }

        public void clearUserInfo()
        {
            // Clears both the client's state and the stored session, so the next Start will not
            // resume it.
            logic.ClearUserInfo();
            PlayerPrefs.DeleteKey(PREF_SESSION);
        }

        public void setLanguage(string language)
        {
            logic.language = language;
        }

        /// <summary>Asks the server for the player's info again, sending the language along.</summary>
        public async Task updateUserInfo()
        {
            // Does nothing when not logged in, rather than sending a request the server would
            // refuse.
            if (logic.Logined)
                await logic.UpdateUserInfo();
        }

        public Task createLocalRoom(string playerName)
        {
            // The room is created synchronously; the completed task only keeps the signature in
            // line with the other requests.
            logic.CreateLocalRoom(playerName);
            return Task.CompletedTask;
        }

        public Task<Sprite> getCaptchaImage() => logic.GetCaptchaImage();

        public Task register(AccountInfo info) => logic.Register(info.email, info.password, info.nickName, info.language);

        public Task<bool> login(string username, string password) => loggedIn(logic.Login(username, password));

        public Task<bool> guestLogin() => loggedIn(logic.GuestLogin());

        /// <summary>
        /// The Steam ticket is fetched before the login request is made, so a ticket failure throws
        /// before loggedIn can catch anything.
        /// </summary>
        public async Task<bool> steamLogin() => await loggedIn(logic.SteamLogin(await SteamManager.getAuthTicketForWebApi()));

        public async Task steamRegister(string email, string nickName, string language) => await logic.SteamRegister(await SteamManager.getAuthTicketForWebApi(), email, nickName, language);

        public async Task<bool> linkSteam()
        {
            // Returns true whenever the call completes; a failure reaches the caller as an
            // exception, not as false.
            await logic.LinkSteam(await SteamManager.getAuthTicketForWebApi());
            return true;
        }

        public async Task<bool> unlinkSteam()
        {
            await logic.UnlinkSteam();
            return true;
        }

        public Task<bool> isAccountSteamLinked() => logic.IsSteamLinked();

        public async Task logout()
        {
            // Local info is cleared only after the server logout completes without throwing.
            await logic.Logout();
            clearUserInfo();
        }

        public async Task<bool> recoverRequest(string email, string captcha)
        {
            await logic.RequestRecovery(email, captcha);
            return true;
        }

        public async Task changeUserNickname(string nickname)
        {
            await logic.SetName(nickname);
            // Fetched again so the stored user info shows the new name.
            await logic.UpdateUserInfo();
        }

        public Task changeUserPassword(string oldPassword, string newPassword) => logic.SetPassword(oldPassword, newPassword);

        public bool checkExceptionUnauthorized(Exception e)
        {
            // Recognized by the message text, which must equal GameServer.UNAUTHORIZED exactly.
            return e is NetClientException && e.Message == GameServer.UNAUTHORIZED;
        }

        /// <summary>The server's message, through the language catalogs.</summary>
        public string translateNetErrorMessage(Exception e)
        {
            // The server's message is used as the catalog key; a message with no translation comes
            // back unchanged.
            return game.lang._(e.Message);
        }
    }
}
