/*
 * Drives the lobby panel that lists rooms in LAN or online mode, and creates or joins rooms
 * through the networking manager. Awake wires the panel's UI events and the network's room-list
 * event once. Each room-list change rebuilds two parallel lists, and item clicks are mapped back
 * to room data through them. Create and join calls show a loading image while they run, then hand
 * over to the room and chat panels and hide this one. Joining a locked room, or joining by typed
 * address, first stores the pending target in fields that the password dialog's confirm or cancel
 * later consumes and clears.
 */
using MukioI18n;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using UI;
using UnityEngine;

namespace Controllers
{
    class LANPanelCtrl : GameObjectCtrl<MainSceneCtrl>
    {
        /// <summary>
        /// $描述
        /// </summary>
        [TranslateMsg]
        const string NETMANAGER_DESCRIBE = "描述";

        /// <summary>
        /// $参数为玩家名称
        /// %s的房间
        /// </summary>
        [TranslateMsg("参数为玩家名称")]
        const string ROOM_NAME_TEMPLATE = "{0}的房间";

        /// <summary>
        /// $无法创建房间
        /// </summary>
        [TranslateMsg]
        const string CANNOT_CREATE_ROOM = "无法创建房间";

        /// <summary>
        /// $无法加入房间
        /// </summary>
        [TranslateMsg]
        const string CANNOT_JOIN_ROOM = "无法加入房间";

        /// <summary>
        /// $输入的地址格式有误
        /// </summary>
        [TranslateMsg]
        const string INVALID_ADDRESS = "输入的地址格式有误";

        /// <summary>
        /// Kept index-aligned with _roomListItemList: the room at index i here belongs to the UI
        /// item at index i there.
        /// </summary>
        List<LobbyRoomData> _roomDataList = new List<LobbyRoomData>();

        List<RoomListItem> _roomListItemList = new List<RoomListItem>();

        /// <summary>
        /// Pending join target while the password dialog is open. A non-null room ID takes
        /// precedence over the address and port, and all three are reset after confirm or cancel.
        /// </summary>
        string _enteringRoomAddress;
        string _enteringRoomID;
        int _enteringRoomPort;

        /// <summary>
        /// The index of the clicked rule dropdown entry selects the rule: 0 gives CUSTOM and 1
        /// gives HOMEBREW.
        /// </summary>
        private static readonly int[] createRoomRules = new int[] { TouhouHeartstone.GameRuleMode.CUSTOM, TouhouHeartstone.GameRuleMode.HOMEBREW };

        [SerializeField]
        LANPanel _ui;

        /// <summary>
        /// Passes the negation of online, so display(false) calls SwitchMode(true), before the
        /// panel is set up.
        /// </summary>
        public void display(bool online)
        {
            network.logic.SwitchMode(!online);
            display();
        }

        public void display()
        {
            var net = network.logic;

            //重置房间列表
            _ui.setLoadingImageVisible(false);
            // Room creation is disabled while a room is already joined.
            _ui.setCreateRoomButtonInteractable(!net.RoomIsValid);
            _ui.setIPFieldVisible(isLan);
            // Clears the info area, because no room is selected after a reset.
            _ui.setRoomInfos(null, null, null);  //无选中任何房间
            _ui.setRoomRuleDropdownListVisible(false);

            //如果已加入一个房间
            if (net.RoomIsValid)
                displayRoomPanel();
            //否则
            else
            {
                //刷新房间列表
                refreshRooms();
            }
            // The panel is activated after it is set up, unless it has handed over to the room panel.
            gameObject.SetActive(!net.RoomIsValid);
        }

        public void hide()
        {
            gameObject.SetActive(false);
        }

        public void clearRooms()
        {
            _ui.clearRooms();
        }

        public void refreshRooms()
        {
            clearRooms();
            // New entries do not appear here directly; they arrive through
            // network.onRoomListChanged, which Awake routes to updateRoomList.
            network.logic.ReloadRoomList();
        }

        void Awake()
        {
            _ui.onRefreshRoomList += onRefreshRoomListCallback;
            _ui.onCreateRoomClicked += onCreateRoomClickedCallback;
            _ui.onCreateRoomDropdownListItemClicked += onRoomRuleDropdownListItemClickedCallback;
            _ui.onReturnButtonClicked += onReturnButtonClickedCallback;
            _ui.onConnectButtonClicked += onConnectButtonClickedCallback;
            _ui.onConfirmPassword += onConfirmPasswordCallback;
            _ui.onCancelPassword += onCancelPasswordCallback;
            network.onRoomListChanged += onRoomListChangedCallback;
        }

        /// <summary>
        /// The dialog is hidden before the await, so it does not stay up during the join. The
        /// pending fields are cleared only after the join attempt finishes.
        /// </summary>
        async void onConfirmPasswordCallback(string password)
        {
            _ui.HidePasswordDialog();
            if (_enteringRoomID != null)
            {
                await joinRoom(_enteringRoomID, password);
            }
            else
            {
                await joinRoom(_enteringRoomAddress, _enteringRoomPort, password);
            }
            _enteringRoomAddress = null;
            _enteringRoomPort = 0;
            _enteringRoomID = null;
        }

        void onCancelPasswordCallback()
        {
            _ui.HidePasswordDialog();
            _enteringRoomAddress = null;
            _enteringRoomPort = 0;
            _enteringRoomID = null;

        }

        /// <summary>
        /// Rebuilds the list whenever the network reports a change.
        /// </summary>
        void onRoomListChangedCallback(LobbyRoomDataList list)
        {
            updateRoomList(list);
        }

        /// <summary>
        /// Fills the info area for the clicked room. The IP is shown only in LAN mode and is masked
        /// as "???" online.
        /// </summary>
        void onRoomListItemClickedCallback(RoomListItem item)
        {
            var data = getRoomDataByListItem(item);
            if (data == null)
            {
                _ui.setRoomInfos(null, null, null);
                return;
            }
            string roomID = data.RoomID.ToString();
            string ip = isLan ? data.IP : "???";
            string describe = lang._(NETMANAGER_DESCRIBE);
            _ui.setRoomInfos(roomID, ip, describe);
        }

        /// <summary>
        /// A locked room opens the password dialog and remembers its ID for
        /// onConfirmPasswordCallback. An unlocked room is joined at once with an empty password.
        /// </summary>
        async void onJoinRoomButtonClickedCallback(RoomListItem item)
        {
            var data = getRoomDataByListItem(item);
            if (data.IsLocked)
            {
                _ui.ShowPasswordDialog();
                _enteringRoomID = data.RoomID;
            }
            else
            {
                //网络加入房间
                await joinRoom(data.RoomID, "");
            }
        }

        void onRefreshRoomListCallback()
        {
            refreshRooms();
        }

        /// <summary>
        /// In LAN mode a room is created immediately with the default CUSTOM rule and a name built
        /// from the player's own name. Online, this only toggles the rule dropdown, and creation
        /// happens in onRoomRuleDropdownListItemClickedCallback.
        /// </summary>
        async void onCreateRoomClickedCallback()
        {
            if (isLan)
            {
                //创建房间 - 默认规则
                string name = lang._(ROOM_NAME_TEMPLATE, network.logic.GetSelfInfo().name);
                await createRoom(name);
            }
            else
            {
                _ui.switchRoomRuleDropdownListVisible();
            }
        }

        /// <summary>
        /// Online room creation: the chosen rule and an empty password go to createRoom.
        /// </summary>
        async void onRoomRuleDropdownListItemClickedCallback(int index)
        {
            //房间规则
            int rule = createRoomRules[index];

            //网络创建与加入房间
            string name = lang._(ROOM_NAME_TEMPLATE, network.logic.GetSelfInfo().name);
            await createRoom(name, "", rule);
        }

        void onReturnButtonClickedCallback()
        {
            game.ui.mainUI.display(game.ui.mainUI.MainMenu);
        }

        /// <summary>
        /// The first port from network.getPorts() is passed to parseAddress together with the typed
        /// text. If parsing throws UriFormatException, the invalid-address dialog is shown and no
        /// pending target is stored.
        /// </summary>
        void onConnectButtonClickedCallback(string ip)
        {
            try
            {    
                int[] ports = network.getPorts();
                string host;
                int port;
                network.parseAddress(ip, ports[0], out host, out port);
                // Direct-address joins always go through the password dialog. Because
                // _enteringRoomID is null here, confirming joins by host and port.
                _ui.ShowPasswordDialog();
                _enteringRoomAddress = host;
                _enteringRoomPort = port;
            }
            catch (UriFormatException)
            {
                dialog.ShowConfirm(lang._("错误"), lang._(INVALID_ADDRESS));
                return;
            }
        }

        /// <summary>
        /// Clears the UI and both lists, then fills them from the same collection.
        /// AddRange(list.Values) and the foreach over list must yield rooms in the same order for
        /// the index mapping to hold.
        /// </summary>
        void updateRoomList(LobbyRoomDataList list)
        {
            clearRooms();
            _roomDataList.Clear();
            _roomListItemList.Clear();

            _roomDataList.AddRange(list.Values);

            foreach (var kvp in list)
            {
                var item = _ui.addRoomItem();
                var roomData = kvp.Value;
                updateRoomListItem(item, roomData);
                _roomListItemList.Add(item);
            }
        }

        /// <summary>
        /// Subscribes the panel's handlers to the fresh item and renders it. For example, 1 of 2
        /// players gives canJoin true, while 2 of 2 gives false.
        /// </summary>
        void updateRoomListItem(RoomListItem item, LobbyRoomData obj)
        {
            item.onItemClicked += onRoomListItemClickedCallback;
            item.onJoinButtonClicked += onJoinRoomButtonClickedCallback;

            var viewData = new RoomItemViewData
            {
                roomName = obj.RoomName,
                canJoin = obj.PlayerCount < obj.MaxPlayerCount,
                locked = obj.IsLocked,
                homebrew = obj.Mode == TouhouHeartstone.GameRuleMode.HOMEBREW,
            };
            item.update(viewData);
        }

        /// <summary>
        /// Looks up the item's position among the list items and returns the room data at that same
        /// position.
        /// </summary>
        LobbyRoomData getRoomDataByListItem(RoomListItem item)
        {
            int index = _roomListItemList.IndexOf(item);
            return _roomDataList[index];
        }

        /// <summary>
        /// Shows loading, awaits creation, and on success switches to the room panel. Any exception
        /// goes to onException with the create-failure title, and the loading image is hidden in
        /// every case.
        /// </summary>
        async Task createRoom(string name = "", string password = "", int rule = TouhouHeartstone.GameRuleMode.CUSTOM)
        {
            _ui.setLoadingImageVisible(true);
            try
            {
                await network.createRoom(name, password, rule);
                displayRoomPanel();
            }
            catch (Exception e)
            {
                onException(e, lang._(CANNOT_CREATE_ROOM));
            }
            finally
            {
                _ui.setLoadingImageVisible(false);
            }
        }

        /// <summary>
        /// Same flow as createRoom, joining a lobby room by its ID.
        /// </summary>
        async Task joinRoom(string roomID, string password = "")
        {
            _ui.setLoadingImageVisible(true);
            try
            {
                await network.joinRoom(roomID, password);
                displayRoomPanel();
            }
            catch (Exception e)
            {
                onException(e, lang._(CANNOT_JOIN_ROOM));
            }
            finally
            {
                _ui.setLoadingImageVisible(false);
            }
        }

        /// <summary>
        /// Same flow as createRoom, joining directly by host and port.
        /// </summary>
        async Task joinRoom(string addr, int port, string password = "")
        {
            _ui.setLoadingImageVisible(true);
            try
            {
                await network.joinRoom(addr, port, password);
                displayRoomPanel();
            }
            catch(Exception e)
            {
                onException(e, lang._(CANNOT_JOIN_ROOM));
            }
            finally
            {
                _ui.setLoadingImageVisible(false);
            }
        }

        /// <summary>
        /// Hides this panel first, then shows the room and chat panels for the current room. In LAN
        /// mode the local addresses are joined with ", " after "IP：", for example "IP：a, b".
        /// Online, the extra text is empty.
        /// </summary>
        void displayRoomPanel()
        {
            hide();
            var roomInfo = network.logic.CurrentRoom;
            var roomMode = isLan ? RoomMode.LAN  : RoomMode.Online;
            string roomAddition = isLan 
                ? "IP：" + String.Join(", ", network.getAddresses()) 
                : string.Empty;
            scene.room.display(roomInfo, roomAddition, roomMode);
            scene.chatCtrl.display(roomInfo);
        }

        void showJoinRoomException(Exception e)
        {
            dialog.ShowConfirm(lang._(CANNOT_JOIN_ROOM), e.Message);
        }

        /// <summary>
        /// Every exception is logged. An unauthorized error returns to the main menu, clears the
        /// user info and shows the unauthorized dialog instead of the generic error dialog.
        /// </summary>
        void onException(Exception e, string dialogTitle)
        {
            UnityEngine.Debug.LogException(e);
            if (game.network.checkExceptionUnauthorized(e)) {
                game.ui.mainUI.display(game.ui.mainUI.MainMenu);
                scene.menu.clearUserInfo();
                scene.menu.showUnauthorizedDialog();
                return;
            }
            dialog.ShowConfirm(dialogTitle, e.Message);
        }

        #region 信息集成
        /// <summary>
        /// Shortcuts into the shared game object.
        /// </summary>
        Game.NetworkingManager network
        {
            get { return game.network; }
        }

        UIDialog dialog
        {
            get { return game.ui.dialog; }
        }

        Game.LangManager lang
        {
            get { return game.lang; }
        }

        /// <summary>
        /// Read on each access from the network logic, so it reflects the latest SwitchMode call.
        /// </summary>
        bool isLan
        {
            get
            {
                return game.network.logic.isLan;
            }
        }
        #endregion
    }

}
