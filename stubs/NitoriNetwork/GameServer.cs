// Stand-in for the game's server: accounts, sessions, Steam links, recovery requests and the EULA, kept in
// server.json under the GAME_SERVER_PATH folder (default: "server" under the persistent data path), read on each
// request under a lock, so programs started on this machine share it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

namespace NitoriNetwork.Common
{
    /// <summary>Every refusal is a NetClientException carrying the server's message.</summary>
    public partial class GameServer
    {
        public const string UNAUTHORIZED = "unauthorized";
        public const string STEAM_NOT_ASSOCIATED = "steamid is not associated";
        internal const string EULA = "End-user licence agreement and privacy policy\n\n" +
            "By creating an account you agree to play fairly. The server keeps your email, nickname, language, " +
            "linked Steam id and a hash of your password, and uses them only to run your account.";

        internal class Account
        {
            public int uid;
            public string mail, name, salt, hash, language, steamId;
            public bool guest;
        }

        class Data
        {
            public int nextUID = 1;
            public List<Account> accounts = new List<Account>();
            public Dictionary<string, int> sessions = new Dictionary<string, int>();
            /// <summary>Recovery codes by email: the mail the player would receive.</summary>
            public Dictionary<string, string> recoveries = new Dictionary<string, string>();
        }

        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
        readonly string file;
        Data data;

        public GameServer()
        {
            string folder = Environment.GetEnvironmentVariable("GAME_SERVER_PATH");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Application.persistentDataPath, "server");
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "server.json");
            data = load();
        }

        Data load() => File.Exists(file) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(file), json) : new Data();

        /// <summary>Runs a request on what server.json holds now; no other program's request runs meanwhile.</summary>
        internal T serve<T>(Func<T> request)
        {
            using (locked(file + ".lock"))
            {
                data = load();
                return request();
            }
        }

        void save() => File.WriteAllText(file, JsonSerializer.Serialize(data, json));

        static string hash(string password, string salt) =>
            Convert.ToHexString(Rfc2898DeriveBytes.Pbkdf2(password, Convert.FromHexString(salt), 10000, HashAlgorithmName.SHA256, 32));

        static NetClientException refuse(string message) => new NetClientException(message);

        string open(Account account)
        {
            string session = Guid.NewGuid().ToString("N");
            data.sessions[session] = account.uid;
            save();
            return session;
        }

        Account bySession(string session)
        {
            if (session == null || !data.sessions.TryGetValue(session, out int uid)) throw refuse(UNAUTHORIZED);
            return data.accounts.First(a => a.uid == uid);
        }

        string steamIdOf(string ticket) => SteamManager.authenticateUserTicket(ticket) ?? throw refuse("invalid steam ticket");

        Account bySteam(string steamId) => data.accounts.FirstOrDefault(a => a.steamId == steamId);

        internal void register(string mail, string password, string name, string language, string steamId = null)
        {
            if (data.accounts.Any(a => a.mail == mail)) throw refuse("email is already registered");
            var account = new Account { uid = data.nextUID++, mail = mail, name = name, language = language, steamId = steamId };
            data.accounts.Add(account);
            if (password != null) setPassword(account, password);
            save();
        }

        void setPassword(Account account, string password)
        {
            account.salt = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
            account.hash = hash(password, account.salt);
        }

        internal string login(string mail, string password)
        {
            var account = data.accounts.FirstOrDefault(a => a.mail == mail && !a.guest) ?? throw refuse("user not found");
            if (account.hash == null || account.hash != hash(password, account.salt)) throw refuse("wrong password");
            return open(account);
        }

        internal string guestLogin()
        {
            var account = new Account { uid = data.nextUID++, guest = true };
            account.name = "Guest" + account.uid;
            data.accounts.Add(account);
            return open(account);
        }

        internal string steamLogin(string ticket) => open(bySteam(steamIdOf(ticket)) ?? throw refuse(STEAM_NOT_ASSOCIATED));

        internal void steamRegister(string ticket, string mail, string name, string language)
        {
            string steamId = steamIdOf(ticket);
            if (bySteam(steamId) != null) throw refuse("steamid is already associated");
            register(mail, null, name, language, steamId);
        }

        internal void linkSteam(string session, string ticket)
        {
            var account = bySession(session);
            string steamId = steamIdOf(ticket);
            if (bySteam(steamId) is Account linked && linked != account) throw refuse("steamid is already associated");
            account.steamId = steamId;
            save();
        }

        internal void unlinkSteam(string session)
        {
            bySession(session).steamId = null;
            save();
        }

        internal bool isSteamLinked(string session) => bySession(session).steamId != null;

        internal void requestRecovery(string mail)
        {
            if (!data.accounts.Any(a => a.mail == mail && !a.guest)) throw refuse("user not found");
            data.recoveries[mail] = Convert.ToHexString(RandomNumberGenerator.GetBytes(4));
            save();
        }

        /// <summary>The logged-in account; a language sent along is stored as the account's language.</summary>
        internal Account self(string session, string language)
        {
            var account = bySession(session);
            if (language != null && language != account.language)
            {
                account.language = language;
                save();
            }
            return account;
        }

        internal void setName(string session, string name)
        {
            bySession(session).name = name;
            save();
        }

        /// <summary>An account that has a password changes it only with that password.</summary>
        internal void setPassword(string session, string oldPassword, string password)
        {
            var account = bySession(session);
            if (account.hash != null && account.hash != hash(oldPassword, account.salt)) throw refuse("wrong password");
            setPassword(account, password);
            save();
        }

        internal void logout(string session)
        {
            bySession(session);
            data.sessions.Remove(session);
            save();
        }
    }
}
