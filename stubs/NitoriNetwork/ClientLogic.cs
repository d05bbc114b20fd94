// Stand-in for NitoriNetwork's client logic: the game's requests to its server, sent to the in-process
// GameServer stand-in (each answered on a later turn of the frame loop), the logged-in user and the current room.
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using UnityEngine;

namespace NitoriNetwork.Common
{
    public partial class ClientLogic
    {
        readonly GameServer server;
        public ClientLogic(GameServer server)
        {
            this.server = server;
        }

        /// <summary>The session the server gave at the last login; null when logged out.</summary>
        public string session { get; private set; }
        /// <summary>Sent with the user info request, so the server keeps the player's language.</summary>
        public string language { get; set; }
        public bool Logined => session != null;
        public bool isGuest { get; private set; }
        public PublicBasicUserInfo UserInfo { get; private set; }
        public RoomData CurrentRoom { get; private set; }

        async Task<T> request<T>(Func<T> send)
        {
            await Task.Yield();
            return server.serve(send);
        }

        Task request(Action send) => request(() => { send(); return true; });

        public Task<string> GetEULAAndPrivacyPolicy() => request(() => GameServer.EULA);

        /// <summary>The server's captcha images are blank.</summary>
        public Task<Sprite> GetCaptchaImage() => request(() => new Sprite { name = "captcha" });

        public Task Register(string mail, string password, string name, string language) => request(() => server.register(mail, password, name, language));

        public Task Login(string mail, string password) => open(() => server.login(mail, password));

        public Task GuestLogin() => open(server.guestLogin);

        public Task SteamLogin(string steamTicket) => open(() => server.steamLogin(steamTicket));

        /// <summary>Logs in again with a session from an earlier run.</summary>
        public Task Resume(string session) => open(() => session);

        async Task open(Func<string> login)
        {
            session = await request(login);
            try
            {
                await UpdateUserInfo();
            }
            catch
            {
                ClearUserInfo();
                throw;
            }
        }

        public async Task UpdateUserInfo()
        {
            var account = await request(() => server.self(session, language));
            UserInfo = new PublicBasicUserInfo { UID = account.uid, Name = account.name };
            isGuest = account.guest;
        }

        public Task SteamRegister(string steamTicket, string mail, string name, string language) => request(() => server.steamRegister(steamTicket, mail, name, language));
        public Task LinkSteam(string steamTicket) => request(() => server.linkSteam(session, steamTicket));
        public Task UnlinkSteam() => request(() => server.unlinkSteam(session));
        public Task<bool> IsSteamLinked() => request(() => server.isSteamLinked(session));
        /// <summary>The server's captcha images are blank, so the typed captcha goes with the request unchecked.</summary>
        public Task RequestRecovery(string mail, string captcha) => request(() => server.requestRecovery(mail));
        public Task SetName(string name) => request(() => server.setName(session, name));
        public Task SetPassword(string oldPassword, string password) => request(() => server.setPassword(session, oldPassword, password));

        public async Task Logout()
        {
            await request(() => server.logout(session));
            ClearUserInfo();
        }

        public void ClearUserInfo()
        {
            session = null;
            UserInfo = null;
            isGuest = false;
        }

        /// <summary>A room on this machine only, with the local player seated.</summary>
        public void CreateLocalRoom(string playerName)
        {
            CurrentRoom = new RoomData(Guid.NewGuid().ToString("N"));
            CurrentRoom.playerDataList.Add(new RoomPlayerData(playerName));
        }
    }
}
