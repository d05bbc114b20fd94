/*
 * Extension methods store and read room settings as named props on RoomData. Each Option member is
 * stored under its enum name, so renaming a member changes the key that existing rooms are read
 * with. getOption gathers the settings into a HearthstoneOption and setOption writes them back.
 * Each read falls back to a default when its prop is absent, and the room name and password use
 * their own fixed keys.
 */
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    /// <summary>
    /// AuxDictionary (和RoomDictionay对象本质上是同一个类型) 使用的键的类型
    /// </summary>
    public static class RoomDataPropName
    {
        [System.Obsolete]
        public const string OPTION_GAMEOPTION = "option";

        #region HearthstoneOption

        /// <summary>
        /// gameRuleMode comes from the separate "RoomMode" key, which setOption below does not
        /// write. Copying options between rooms through this pair therefore leaves the target's
        /// mode unchanged.
        /// </summary>
        public static HearthstoneOption getOption(this RoomData room)
        {
            var option = new HearthstoneOption();
            option.randomSeed = room.getRandomSeed();
            option.shuffle = room.getShuffle();
            option.sortedPlayers = room.getSortedPlayers();
            option.startGem = room.getStartGem();
            option.gameRuleMode = room.getGameRuleMode();
            option.timeoutForInitReplace = room.getTimeoutForInitReplace();
            option.timeoutForTurn = room.getTimeoutForTurn();
            option.cardPools = room.getCardPools();
            return option;
        }

        public static void setOption(this RoomData room, HearthstoneOption value)
        {
            room.setOption(Option.RandomSeed, value.randomSeed);
            room.setOption(Option.SortedPlayers, value.sortedPlayers);
            room.setOption(Option.Shuffle, value.shuffle);
            // The timeouts are cast to int to match the int type that getTimeoutForInitReplace and
            // getTimeoutForTurn request.
            room.setOption(Option.TimeoutForInitReplace, (int)value.timeoutForInitReplace);
            room.setOption(Option.TimeoutForTurn, (int)value.timeoutForTurn);
            room.setOption(Option.StartGem, value.startGem);
            //房间模式使用独立的prop字段，避免旧游戏的数据冲突。见AddRoomProp包
            room.setOption(Option.CardPools, value.cardPools);
        }

        /// <summary>
        /// The key is the enum member's name; for example, Option.StartGem is stored under
        /// "StartGem".
        /// </summary>
        public static void setOption(this RoomData room, Option prop, object value) => room.setProp(prop.ToString(), value);

        /// <summary>
        /// An absent prop yields default(T): 0, false, or null for arrays. getSortedPlayers can
        /// therefore return null.
        /// </summary>
        public static T getOption<T>(this RoomData room, Option prop)
        {
            if (room.tryGetProp(prop.ToString(), out T val))
            {
                return val;
            }

            return default(T);

        }

        public static int getRandomSeed(this RoomData room) => room.getOption<int>(Option.RandomSeed);

        public static bool getShuffle(this RoomData room) => room.getOption<bool>(Option.Shuffle);

        public static int[] getSortedPlayers(this RoomData room) => room.getOption<int[]>(Option.SortedPlayers);

        public static int getTimeoutForInitReplace(this RoomData room) => room.getOption<int>(Option.TimeoutForInitReplace);
        public static int getTimeoutForTurn(this RoomData room) => room.getOption<int>(Option.TimeoutForTurn);
        public static int getStartGem(this RoomData room) => room.getOption<int>(Option.StartGem);
        /// <summary>
        /// This reads the "RoomMode" key directly rather than an Option member, and returns 0 when
        /// the key is absent.
        /// </summary>
        public static int getGameRuleMode(this RoomData room)
        {
            if (room.tryGetProp("RoomMode", out int gameRuleMode))
            {
                return gameRuleMode;
            }

            return 0;
        }

        /// <summary>
        /// This never returns null: when the prop is absent, the result is an empty array.
        /// </summary>
        public static CardPoolInfoPack[] getCardPools(this RoomData roomData)
        {
            var value = roomData.getOption<CardPoolInfoPack[]>(Option.CardPools);
            if (value != null)
            {
                return value;
            }

            return new CardPoolInfoPack[0];
        }

        /// <summary>
        /// 房间选项键名，值可通过getOption和setOption获取
        /// </summary>
        public enum Option
        {
            RandomSeed,
            SortedPlayers,
            Shuffle,
            TimeoutForInitReplace,
            TimeoutForTurn,
            StartGem,
            AllowCustomCards,
            CardPools
        }
        #endregion

        #region 房间信息

        /// <summary>
        /// 设置房间名
        /// </summary>
        public static void setRoomName(this RoomData room, string name) => room.setProp("RoomName", name);

        /// <summary>
        /// 获取房间名
        /// </summary>
        public static string getRoomName(this RoomData room)
        {
            if (room.tryGetProp<string>("RoomName", out string name))
            {
                return name;
            }

            return string.Empty;
        }

        /// <summary>
        /// 设置房间密码
        /// </summary>
        public static void setRoomPassword(this RoomData roomData, string password) => roomData.setProp("RoomPass", password);

        /// <summary>
        /// 获取房间密码
        /// </summary>
        public static string getRoomPassword(this RoomData roomData)
        {
            if (roomData.tryGetProp<string>("RoomPass", out string password))
            {
                return password;
            }

            return string.Empty;
        }
        #endregion
    }
}
