/*
 * Labels for event-record nodes: reading a record variable, casting and checking its type,
 * fetching records for the game, the turn or a turn range, and a card's snapshot at an event.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// The only string in this part without TranslateMsg: the ASCII key 'record', not display
        /// text.
        /// </summary>
        public const string EVENT_RECORD_VARIABLE_NODE_EVENT_PARAM_KEY = "record";

        [TranslateMsg("编辑器/事件记录_获取变量_节点名称")]
        public const string EDITOR_NODE_EVENT_RECORD_GET_VARIABLE = "获取事件记录变量";

        [TranslateMsg("编辑器/事件记录-节点名称")]
        public const string EDITOR_NODE_NAME_CAST_EVENT_RECORD_TYPE = "转换事件记录类型";

        [TranslateMsg("编辑器/事件记录_事件记录类型判断_节点名称")]
        public const string EDITOR_NODE_EVENT_CHECK_EVENT_RECORD_TYPE = "事件记录类型判断";

        [TranslateMsg("编辑器/事件记录_获取本局游戏事件记录_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENT_RECORDS_THIS_GAME = "获取本局游戏事件记录";

        [TranslateMsg("编辑器/事件记录_获取本回合事件记录_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENT_RECORDS_THIS_TURN = "获取本回合事件记录";

        /// <summary>
        /// X and Y here match the 前X回合开始 and 前Y回合结束 labels in EffectEditorLibrary_Events.cs.
        /// </summary>
        [TranslateMsg("编辑器/事件记录_获取前X-Y回合内的事件记录_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENT_RECORDS_IN_TURNS_BEFORE =
            "获取前X-Y回合内的事件记录";

        [TranslateMsg("编辑器/事件记录_获取卡牌在某事件时的快照_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_CARD_SNAPSHOT_OF_CARD_ON_EVENT = "获取卡牌在某事件时的快照";

        [TranslateMsg("编辑器/事件记录_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EVENT_RECORDS = "事件记录集合";
    }
}
