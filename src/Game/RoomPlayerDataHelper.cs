/*
 * Stores a player's load state as an int prop under "load_state" on an IRoomPlayer. getLoadState
 * reports None until setLoadState has been called, and casts the stored int back to the enum.
 */
using NitoriNetwork.Common;

namespace Game
{
    /// <summary>
    /// 游戏场景中的玩家加载状态 - 使用PlayerData.AuxValue
    /// </summary>
    public static class RoomPlayerDataHelper
    {
        public const string PROP_LOAD_STATE = "load_state";

        public static PlayerLoadState getLoadState(this IRoomPlayer playerData)
        {
            if (!playerData.hasProp(PROP_LOAD_STATE))
            {
                return PlayerLoadState.None;
            }

            return (PlayerLoadState)playerData.getProp<int>(PROP_LOAD_STATE);
        }

        public static void setLoadState(this IRoomPlayer playerData, PlayerLoadState val) => playerData.setProp(PROP_LOAD_STATE, (int)val);
    }
}
