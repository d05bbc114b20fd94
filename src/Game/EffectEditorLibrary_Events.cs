/*
 * Labels for event nodes: the current event, stopping it, and casting or checking its type. They
 * also cover changing attack, use, damage and heal details, and fetching events by game, turn or
 * turn range. Others cover snapshots before and after an event, repeat counts, and an event's
 * turn, parent, children and chain. The first four constants are plain ASCII keys with no
 * TranslateMsg; the rest are display labels.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// By their constant names, 'eventArg' and 'varName' belong to the event-variable node.
        /// 'eventReference' and 'return' belong to the cast-event-type node. They are raw key
        /// strings, so editing one changes the key value, not a label.
        /// </summary>
        public const string EVENT_VARIABLE_NODE_EVENT_PARAM_KEY = "eventArg";
        public const string EVENT_VARIABLE_NODE_EVENT_NAME_PARAM_KEY = "varName";
        public const string EVENT_CAST_EVENT_TYPE_NODE_TYPE_REF_PARAM_KEY = "eventReference";
        public const string EVENT_CAST_EVENT_TYPE_NODE_CAST_EVENT_PARAM_KEY = "return";

        /// <summary>
        /// 事件集合 ('event collection') and, next, 回合数 ('turn count').
        /// </summary>
        [TranslateMsg("编辑器/事件_事件集合_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EVENTS = "事件集合";

        [TranslateMsg("编辑器/事件_回合数_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TURN_COUNT = "回合数";

        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VARIABLE_NAME = "变量名";

        /// <summary>
        /// 'Current event' and 'stop event'.
        /// </summary>
        [TranslateMsg("编辑器/事件_当前事件_节点名称")]
        public const string EDITOR_NODE_EVENT_THIS_EVENT = "当前事件";

        [TranslateMsg("编辑器/事件_阻止事件_节点名称")]
        public const string EDITOR_NODE_EVENT_STOP_EVENT = "阻止事件";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_NAME_CAST_EVENT_TYPE = "转换事件类型";

        /// <summary>
        /// Nodes to change the attack target and the use target.
        /// </summary>
        [TranslateMsg("编辑器/事件_更改攻击目标_节点名称")]
        public const string EDITOR_NODE_EVENT_CHANGE_ATTACK_TARGET = "更改攻击目标";      
        
        [TranslateMsg("编辑器/事件_更改使用目标_节点名称")]
        public const string EDITOR_NODE_EVENT_CHANGE_USE_TARGET = "更改使用目标";       

        /// <summary>
        /// The damage edits share the 伤害/ ('damage/') prefix for target, source and value; the heal
        /// edit uses 治疗/.
        /// </summary>
        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_DAMAGE_CHANGE_TARGET = "伤害/更改受伤卡牌";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_DAMAGE_CHANGE_SOURCE = "伤害/更改伤害源";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_DAMAGE_CHANGE_VALUE = "伤害/更改伤害值";

        [TranslateMsg("编辑器/事件-节点名称")]
        public const string EDITOR_NODE_EVENT_HEAL_CHANGE_VALUE = "治疗/更改治疗值";

        /// <summary>
        /// 'Start X turns before' and 'end Y turns before', the X and Y of the 前X-Y回合 nodes.
        /// </summary>
        [TranslateMsg("编辑器/事件_前X回合开始_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TURN_COUNT_START_BEFORE = "前X回合开始";

        [TranslateMsg("编辑器/事件_前Y回合结束_参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TURN_COUNT_END_BEFORE = "前Y回合结束";

        /// <summary>
        /// The old and new 'current turn count' labels differ only by the （过时） suffix, and both
        /// carry the same TranslateMsg note.
        /// </summary>
        [TranslateMsg("编辑器/事件_获取当前回合数_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_TURN_COUNT_OBSOLETE = "获取当前回合数（过时）";

        [TranslateMsg("编辑器/事件_获取当前回合数_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_TURN_COUNT = "获取当前回合数";

        [TranslateMsg("编辑器/事件_事件类型判断_节点名称")]
        public const string EDITOR_NODE_EVENT_CHECK_EVENT_TYPE = "事件类型判断";

        [TranslateMsg("编辑器/事件_获取本局游戏事件_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENTS_THIS_GAME = "获取本局游戏事件";

        [TranslateMsg("编辑器/事件_获取本回合事件_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENTS_THIS_TURN = "获取本回合事件";

        [TranslateMsg("编辑器/事件_获取前X-Y回合内的事件_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_EVENTS_IN_TURNS_BEFORE = "获取前X-Y回合内的事件";

        /// <summary>
        /// Snapshot labels for before (前) and after (后) an event. The record part has an 'at' (时)
        /// version.
        /// </summary>
        [TranslateMsg("编辑器/事件_获取卡牌在某事件前的快照_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_CARD_SNAPSHOT_OF_CARD_BEFORE_EVENT = "获取卡牌在某事件前的快照";

        [TranslateMsg("编辑器/事件_获取卡牌在某事件后的快照_节点名称")]
        public const string EDITOR_NODE_EVENT_GET_CARD_SNAPSHOT_OF_CARD_AFTER_EVENT = "获取卡牌在某事件后的快照";

        // 获取事件重复次数
        [TranslateMsg("编辑器/节点名称")]
        public const string EDITOR_NODE_GET_EVENT_REPEAT_TIME = "获取事件重复次数"; 

        // 设置事件重复次数
        [TranslateMsg("编辑器/节点名称")]
        public const string EDITOR_NODE_SET_EVENT_REPEAT_TIME = "设置事件重复次数"; 

        // 获取事件发生的回合
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_TURN_OF_EVENT = "获取事件发生的回合"; 

        // 获取事件的父事件
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_PARENT_OF_EVENT = "获取事件的父事件"; 

        // 获取事件的子事件
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_CHILDREN_OF_EVENT = "获取事件的子事件"; 

        // 获取事件发生的事件链
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_CHAIN_OF_EVENT = "获取事件发生的事件链"; 

        // 获取事件发生时引发的事件
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_CHILDREN_OF_EVENT_BEFORE = "获取事件发生时引发的事件"; 

        // 获取事件发生后引发的事件
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_CHILDREN_OF_EVENT_AFTER = "获取事件发生后引发的事件"; 

        // 父事件
        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_PARENT_EVENT = "父事件"; 

        // 子事件
        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CHILDREN_EVENTS = "子事件"; 

        // 事件链
        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EVENT_CHAIN = "事件链"; 
    }
}
