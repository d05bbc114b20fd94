/*
 * Drives the LAN and online lobby through UI commands, with a second ClientLogic on its own
 * GameServer acting as another program on the same machine. Each test calls start, has the other
 * client create a room or change the session, then clicks through the lobby with act. Results are
 * checked through the dialog text, the network logic's current room, and which panels are active.
 */
using NitoriNetwork.Common;
using TouhouCardEngine;
using UnityStandIn;
using Xunit;
using static Host.Program;

namespace Game.Tests
{
    public class LobbyTests : TestWorld
    {
        /// <summary>
        /// LOBBY is also this class's screen, so "~" in commands expands to it.
        /// </summary>
        const string LOBBY = "MainSceneCtrl/_game/_ui/_mainUI/_networkingPage/_ui/";
        /// <summary>
        /// Addresses the cloned room list item; each test creates at most one room, so this is the
        /// room that other created.
        /// </summary>
        const string ITEM = LOBBY + "_roomList/_roomListItemTemplate(Clone)/";
        Controllers.MainSceneCtrl scene;
        /// <summary>Another program on this machine: a client of its own over the same room list.</summary>
        ClientLogic other;

        /// <summary>
        /// other gets a GameServer of its own, separate from the scene's network.
        /// </summary>
        void start()
        {
            scene = startGame();
            other = new ClientLogic(new GameServer());
            Runtime.runFrames(3);
        }

        protected override string screen => LOBBY;

        string dialogText => scene.game.ui.dialog.contentText.text;
        bool lobbyShown => scene.lan.gameObject.activeSelf;

        [Fact]
        public void roomOfAnotherProgramIsListedAndJoinedOnlyWithItsPassword()
        {
            start();
            // The 1 passed here is what the joined room later reports as gameRuleMode, and
            // "secret" is the password the second join uses.
            wait(other.CreateRoom("Ann's room", "secret", 1, scene.game.network.getPorts()));
            act("click " + MENU + "_lanButton", "click " + ITEM + "_button");

            // The listed address is the local address joined with the first of the scene's ports.
            Assert.Equal(ClientLogic.LocalAddress + ":" + scene.game.network.getPorts()[0], text("~_roomIPText"));
            Assert.True(find(ITEM + "_lockedImage").activeSelf);
            Assert.True(find(ITEM + "_homebrewImage").activeSelf);
            // A wrong password shows the server's message and leaves no valid room.
            act("click " + ITEM + "_joinButton", "type ~_passwordDialog/_passwordInput guess", "click ~_passwordDialog/_passwordConfirmButton");
            Assert.Equal("wrong password", dialogText);
            Assert.False(scene.game.network.logic.RoomIsValid);

            // With the right password, the room holds two players (other and this client), the
            // room screen is shown and the lobby is hidden.
            act("click " + ITEM + "_joinButton", "type ~_passwordDialog/_passwordInput secret", "click ~_passwordDialog/_passwordConfirmButton");
            var room = scene.game.network.logic.CurrentRoom;
            Assert.Equal(2, room.playerDataList.Count);
            Assert.Equal(1, room.getOption().gameRuleMode);
            Assert.True(scene.room.gameObject.activeSelf);
            Assert.False(lobbyShown);
        }

        [Fact]
        public void malformedAddressIsRefusedWithItsMessageAndTypedAddressJoins()
        {
            start();
            wait(other.CreateRoom("Ann's room", "", 0, scene.game.network.getPorts()));
            // The address field is still empty, so connecting is refused with the format message.
            act("click " + MENU + "_lanButton", "click ~_connectButton");
            Assert.Equal("输入的地址格式有误", dialogText);

            // After typing the local address, connecting opens the password dialog, which is
            // confirmed empty because the room has no password; the joined room is matched to
            // other's by ID.
            act("type ~_ipInput " + ClientLogic.LocalAddress, "click ~_connectButton", "click ~_passwordDialog/_passwordConfirmButton");
            Assert.Equal(other.CurrentRoom.ID, scene.game.network.logic.CurrentRoom.ID);
        }

        [Fact]
        public void roomScreenShowsWhereToConnectAndThePlayers()
        {
            start();
            // other logs in first, so its user name is known for the player list.
            wait(other.GuestLogin());
            wait(other.CreateRoom("Ann's room", "", 0, scene.game.network.getPorts()));
            act("click " + MENU + "_lanButton", "click " + ITEM + "_joinButton");

            Assert.Equal("IP：" + ClientLogic.LocalAddress, text("MainSceneCtrl/_room/_additionText"));
            // The players text lists the room creator, then this machine's user name, separated by
            // ", ".
            Assert.Equal(other.UserInfo.Name + ", " + System.Environment.UserName, text("MainSceneCtrl/_room/_playersText"));
        }

        [Fact]
        public void sessionLoggedOutByAnotherProgramEndsInLoginExpiredAtRoomCreation()
        {
            start();
            wait(scene.game.network.guestLogin());
            var another = new ClientLogic(new GameServer());
            // another resumes the scene's own session and logs it out, so the session the scene
            // holds is no longer valid when it next asks the server.
            wait(another.Resume(scene.game.network.logic.session));
            wait(another.Logout());
            act("click " + MENU + "_serverButton", "click ~_createRoomButton", "click ~_roomRuleDropdownList/_homebrewRuleButton");

            Assert.Equal("登录状态失效，请重新进行登录", dialogText);
            Assert.False(scene.game.network.logic.Logined);
        }

        /// <summary>Opening the lobby again from a room hands straight over to the room and keeps the lobby hidden.</summary>
        [Fact]
        public void createdRoomIsEnteredAndListedAndLobbyStaysHiddenWhenOpenedAgain()
        {
            start();
            act("click " + MENU + "_lanButton", "click ~_createRoomButton");
            Assert.True(scene.room.gameObject.activeSelf);
            // listed is filled by the RoomListChanged event that ReloadRoomList raises.
            LobbyRoomDataList listed = null;
            other.RoomListChanged += list => listed = list;
            wait(other.ReloadRoomList());
            // The created room is the only one listed, and it holds only its creator.
            Assert.Equal(1, Assert.Single(listed.Values).PlayerCount);

            // Called while a room is open; the lobby must stay inactive afterwards.
            scene.lan.display(false);
            Assert.False(lobbyShown);
        }

        [Fact]
        public void onlineRoomIsCreatedWithTheChosenRuleAfterLogin()
        {
            start();
            wait(scene.game.network.guestLogin());
            act("click " + MENU + "_serverButton", "click ~_createRoomButton", "click ~_roomRuleDropdownList/_homebrewRuleButton");

            // isLan being false shows that the room was created through the server and not over
            // LAN.
            Assert.False(scene.game.network.logic.isLan);
            Assert.Equal(1, scene.game.network.logic.CurrentRoom.getOption().gameRuleMode);
            Assert.True(scene.room.gameObject.activeSelf);
        }
    }
}
