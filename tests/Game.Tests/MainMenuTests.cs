/*
 * Drives the main menu's account flows through UI commands: registration, login with remember,
 * password change, Steam login, the vs-bot room, an expired session at start, and sending the
 * language to the server. Some tests call start a second time to restart the program over the same
 * per-test data folder and PlayerPrefs, then check what persisted. A second ClientLogic with its
 * own GameServer acts as another program on the same machine. register and login type into panel
 * fields and click, with "~" expanding to MENU.
 */
using System;
using System.Reflection;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Host.Program;

namespace Game.Tests
{
    public class MainMenuTests : TestWorld
    {
        Controllers.MainSceneCtrl scene;

        protected override string screen => MENU;
        /// <summary>
        /// Resolves a path below MENU without needing "~".
        /// </summary>
        static GameObject at(string path) => find(MENU + path);
        bool loggedIn => scene.game.network.logic.Logined;

        /// <summary>
        /// Can run twice in one test to restart the program; dataPath belongs to the instance, so
        /// the second run sees the same files.
        /// </summary>
        void start()
        {
            scene = startGame();
            Runtime.runFrames(3);
        }

        /// <summary>
        /// Opens the login panel, switches to registration, fills all four fields and submits;
        /// repeat is a separate argument so that a mismatch can be tested.
        /// </summary>
        void register(string email, string nickname, string password, string repeat)
        {
            act("click ~_playerInfoPanel/_loginButton", "click ~_loginPanel/_registerButton",
                "type ~_registerPanel/_emailInput " + email, "type ~_registerPanel/_nicknameInput " + nickname,
                "type ~_registerPanel/_passwordInput " + password, "type ~_registerPanel/_repeatPasswordInput " + repeat,
                "click ~_registerPanel/_registerButton");
        }

        void login(string email, string password)
        {
            // Expects the login panel to be open already.
            act("type ~_loginPanel/_usernameInput " + email, "type ~_loginPanel/_passwordInput " + password, "click ~_loginPanel/_loginButton");
        }

        [Fact]
        public void registeredAccountLogsInAndIsRememberedAtNextStart()
        {
            start();
            register("ann@example.org", "Ann", "secret", "secret");
            // A successful registration returns to the login panel.
            Assert.True(at("_loginPanel").activeSelf);
            // Remember is switched on before logging in; its effect is checked after the restart
            // below.
            act("toggle ~_loginPanel/_rememberToggle");
            login("ann@example.org", "secret");

            Assert.True(loggedIn);
            Assert.Equal("Ann", text("~_playerInfoPanel/_nameText"));
            Assert.False(at("_loginPanel").activeSelf);
            // After the restart, the player is logged in again and the username field is prefilled
            // with the email.
            start();
            Assert.True(loggedIn);
            Assert.Equal("Ann", text("~_playerInfoPanel/_nameText"));
            Assert.Equal("ann@example.org", at("_loginPanel/_usernameInput").GetComponent<InputField>().text);
        }

        [Fact]
        public void accountRegisteredHereSurvivesRegistrationByAnotherProgram()
        {
            start();
            var other = new NitoriNetwork.Common.ClientLogic(new NitoriNetwork.Common.GameServer());
            register("dora@example.org", "Dora", "secret", "secret");
            // other registers an account of its own after this one exists; after the restart, the
            // first account must still log in.
            wait(other.Register("uma@example.org", "secret", "Uma", "zh-CN"));

            start();
            act("click ~_playerInfoPanel/_loginButton");
            login("dora@example.org", "secret");
            Assert.True(loggedIn);
        }

        [Fact]
        public void wrongPasswordShowsServersMessage()
        {
            start();
            register("ann@example.org", "Ann", "secret", "secret");
            login("ann@example.org", "guess");

            Assert.False(loggedIn);
            Assert.Equal("wrong password", text("~_loginPanel/_messageText"));
        }

        [Fact]
        public void passwordChangeNeedsTheOldPassword()
        {
            start();
            register("ann@example.org", "Ann", "secret", "secret");
            login("ann@example.org", "secret");
            // Opens the edit panel, enters the given old password, and enters "better" as both the
            // new and the repeated password.
            void change(string old) => act("click ~_playerInfoPanel/_editButton", "type ~_playerInfoEditPanel/_oldPassField " + old,
                "type ~_playerInfoEditPanel/_newPassField better", "type ~_playerInfoEditPanel/_repeatPassField better",
                "click ~_playerInfoEditPanel/_passwordConfirmBtn");
            void relogin(string password)
            {
                act("click ~_playerInfoPanel/_logoutButton", "click ~_playerInfoPanel/_loginButton");
                login("ann@example.org", password);
                Assert.True(loggedIn);
            }

            // A wrong old password shows the server's message; logging in again with "secret"
            // shows the password did not change.
            change("guess");
            Assert.Equal("wrong password", text("~_playerInfoEditPanel/_hintObj/_hintText"));
            relogin("secret");
            // The right old password shows the success message; logging in with "better" shows the
            // change took effect.
            change("secret");
            Assert.Equal("修改密码成功。", text("~_playerInfoEditPanel/_hintObj/_hintText"));
            relogin("better");
        }

        [Fact]
        public void registeringChecksTheFormBeforeAsking()
        {
            start();
            // The empty email is refused before anything is sent.
            register("", "Ann", "secret", "secret");
            Assert.Equal("邮箱不能为空", text("~_registerPanel/_messageText"));
            // Only email and repeat are retyped; the other fields keep their earlier values, so
            // "secrets" no longer matches "secret".
            act("type ~_registerPanel/_emailInput ann@example.org", "type ~_registerPanel/_repeatPasswordInput secrets", "click ~_registerPanel/_registerButton");
            Assert.Equal("两次输入的密码不匹配", text("~_registerPanel/_messageText"));
        }

        [Fact]
        public void steamLoginOfUnlinkedIdOffersRegistrationViaSteam()
        {
            // The variable is process-wide, so Dispose clears it for the tests that follow.
            Environment.SetEnvironmentVariable("STEAM_ID", "76561190000000001");
            start();
            // The first click answers the dialog that is already open after start, before the
            // Steam login is tried.
            act("click " + DIALOG + "Buttons/Template(Clone)[1]", "click ~_playerInfoPanel/_loginButton", "click ~_loginPanel/_steamLoginButton");
            // The expected text is read by reflection from MainMenuCtrl's private static field, so
            // the test follows whatever that message says.
            Assert.Equal(typeof(Controllers.MainMenuCtrl).GetField("STEAMBINDING_NOT_REGISTERED", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null),
                scene.game.ui.dialog.contentText.text);
            // Accepting the offer opens the Steam registration panel, which asks only for email
            // and nickname.
            act("click " + DIALOG + "Buttons/Confirm", "type ~_registerViaSteamPanel/_emailInput sam@example.org",
                "type ~_registerViaSteamPanel/_nicknameInput Sam", "click ~_registerViaSteamPanel/_registerButton");

            Assert.True(loggedIn);
            Assert.Equal("Sam", text("~_playerInfoPanel/_nameText"));
            Assert.False(at("_registerViaSteamPanel").activeSelf);
        }

        [Fact]
        public void vsBotOpensTwoPlayerLocalRoomWithDefaultOptions()
        {
            start();
            // The room starts with the local player alone, shuffle on, turn timeout 0 and no card
            // pools.
            act("click ~_vsBotButton");

            var room = scene.game.network.logic.CurrentRoom;
            Assert.Equal(2, room.maxPlayerCount);
            Assert.Equal("本地玩家", Assert.Single(room.playerDataList).name);
            // Each tryGetProp must both find the prop and yield the expected value.
            Assert.True(room.tryGetProp(nameof(RoomDataPropName.Option.Shuffle), out bool shuffle) && shuffle);
            Assert.True(room.tryGetProp(nameof(RoomDataPropName.Option.TimeoutForTurn), out int timeout) && timeout == 0);
            Assert.Empty(room.getCardPools());
            Assert.True(scene.room.gameObject.activeSelf);
            Assert.False(scene.menu.gameObject.activeSelf);
        }

        [Fact]
        public void expiredSessionAtStartLeavesPlayerLoggedOut()
        {
            // A session saved from an earlier run; start must discard it and remove the key.
            PlayerPrefs.SetString("Session", "expired");
            start();
            Assert.False(loggedIn);
            Assert.False(PlayerPrefs.HasKey("Session"));
            Assert.True(at("_playerInfoPanel/_loginButton").activeSelf);
        }

        [Fact]
        public void languageChangeIsSentToServer()
        {
            start();
            // A guest login gives the client a session on the server to update.
            act("click ~_playerInfoPanel/_loginButton", "click ~_loginPanel/_guestLoginButton");
            scene.game.lang.setLanguage("en-US");
            // The frames let the change reach the server and be written; server.json lies under
            // the data folder that TestWorld sets as GAME_DATA_PATH.
            Runtime.runFrames(3);
            Assert.Contains("\"language\":\"en-US\"", File.ReadAllText(Path.Combine(dataPath, "data", "server", "server.json")));
        }

        public override void Dispose()
        {
            // Clears STEAM_ID even for tests that never set it.
            Environment.SetEnvironmentVariable("STEAM_ID", null);
            base.Dispose();
        }
    }
}
