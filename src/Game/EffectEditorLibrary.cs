/*
 * Holds the display text for the action-graph editor: node names, parameter labels and a category
 * name. Each is a string constant tagged with the TranslateMsg attribute from MukioI18n, and the
 * file also keeps a small set of untagged loop-state values. The class is static and partial, so
 * this file and the other EffectEditorLibrary_*.cs files compile into one type. A private constant
 * declared in any part can be read from every part, but not from outside the class. Public
 * constants are compile-time values, so another assembly that reads one keeps the old text until
 * it is rebuilt.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// An ASCII identifier rather than display text. Unlike every other string in this file, it
        /// has no TranslateMsg attribute.
        /// </summary>
        public const string SCOPE_VARIABLE_LOOP_STATE = "BUILTIN_VARIABLE_LOOP_STATE";
        /// <summary>
        /// The loop-state values 1, 2 and 3 are distinct and none of them is 0, so an int still at
        /// its default of 0 matches none of them. Keep any new state distinct from these.
        /// </summary>
        public const int SCOPE_LOOP_STATE_LOOPING = 1;
        public const int SCOPE_LOOP_STATE_BROKEN = 2;
        public const int SCOPE_STATE_CONTINUED = 3;
        /// <summary>
        /// The label reads 'random integer between X and Y'. Its X and Y match the parameter labels
        /// EDITOR_PARAM_NAME_GET_INT_X and EDITOR_PARAM_NAME_GET_INT_Y ('integer X', 'integer Y')
        /// declared below, so renaming a letter in one place breaks the match users see.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之X到Y之间的随机数")]
        public const string EDITOR_NODE_NAME_GET_RANDOM_INT = "X到Y之间的随机整数";
        
        /// <summary>
        /// Private, so only code inside EffectEditorLibrary, in any of its parts, can use it. The
        /// label means 'repeat action until'.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之重复动作直到动作")]
        private const string EDITOR_NODE_NAME_DO_UNTIL_ACTION = "重复动作直到";
        
        /// <summary>
        /// The label means 'whether it does not exist'. Its output label is
        /// EDITOR_PARAM_NAME_NOT_EXISTS ('does not exist'), whose TranslateMsg note names this
        /// node.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_IS_NOT_EXISTS = "是否不存在";
        
        // 用于EDITOR_NODE_NAME_DO_UNTIL_ACTION的参数名称
        [TranslateMsg("动作图编辑器中动作节点参数名称之最多重复次数参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MAX_REPEAT_TIME = "最多重复次数";
        /// <summary>
        /// The second label of the repeat-until node, 'stop condition', sits beside 'maximum repeat
        /// count' above.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点参数名称之结束条件参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_STOP_CONDITION = "结束条件";
        [TranslateMsg("节点参数-是否不存在/输出值", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_NOT_EXISTS = "不存在";
        
        /// <summary>
        /// The only category name in the whole class, meaning 'other'.
        /// </summary>
        [TranslateMsg("编辑器-节点分类名")]
        public const string EDITOR_CATEGORY_NAME_OTHER = "其他";
        
        // 用于获取某个Int范围
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_GET_INT_X = "整数X";
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_GET_INT_Y = "整数Y";
        
        /// <summary>
        /// Labels meaning 'value when true' and 'else value', the two outcomes of a condition.
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TRUE_VALUE = "成立值";
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ELSE_VALUE = "否则值";
        
        // 设置临时变量
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_SET_TEMP_VARIABLE = "设置临时变量";
        
        // 获取临时变量
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_TEMP_VARIABLE = "获取临时变量";
        
        /// <summary>
        /// Labels meaning 'stop repeat action' and, next, 'skip repeat action'. The loop-state
        /// constants at the top of the class include BROKEN and CONTINUED values with matching
        /// names.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_BREAK = "停止重复动作";
        
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_CONTINUE = "跳过重复动作";

        
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_CHOOSE_IF = "根据条件选择值";
        
        /// <summary>
        /// Win, lose and draw node labels. Only the win label is public; the lose and draw labels
        /// are private to this class.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_MAKE_PLAYERS_WIN = "使玩家获胜";

        [TranslateMsg("节点名称")]
        private const string EDITOR_NODE_MAKE_PLAYERS_LOSE = "使玩家失败";

        [TranslateMsg("节点名称")]
        private const string EDITOR_NODE_MAKE_PLAYERS_DRAW = "使玩家平局";

        /// <summary>
        /// Pile nodes that create a pile, remove a pile, and move a card from one pile to another.
        /// Their parameter labels follow: capacity, removed successfully, target pile, source pile
        /// and moved successfully.
        /// </summary>
        [TranslateMsg("节点名称")]
        private const string EDITOR_NODE_CREATE_PILE = "创建牌堆";

        [TranslateMsg("节点名称")]
        private const string EDITOR_NODE_REMOVE_PILE = "删除牌堆";

        [TranslateMsg("节点名称")]
        private const string EDITOR_NODE_MOVE_CARD_FROM_PILE_TO_PILE = "从牌堆将卡牌移动到目标牌堆";
        
        [TranslateMsg("节点参数-创建牌堆/容量", "节点参数名称")]
        private const string EDITOR_PARAM_CAPACITY = "容量";
        
        [TranslateMsg("节点参数-删除牌堆/成功删除", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_PILE_REMOVED = "成功删除";
        
        [TranslateMsg("节点参数-删除牌堆/从牌堆将卡牌移动到目标牌堆", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_TO_PILE = "目标牌堆";
        
        [TranslateMsg("节点参数-删除牌堆/从牌堆将卡牌移动到目标牌堆", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_FROM_PILE = "源牌堆";
        
        [TranslateMsg("节点参数-删除牌堆/成功移动", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_CARD_MOVED = "成功移动";
        
        /// <summary>
        /// Event labels for game end and card move. Many later labels follow the same pattern of a
        /// noun plus 事件 ('event').
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_GAME_END_EVENT = "游戏结束事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MOVE_CARD_EVENT = "卡牌移动事件";

        /// <summary>
        /// The two labels differ in 当前 ('current') versus 某个 ('some'): the player of the current
        /// turn versus the player of a chosen turn.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_CURRENT_PLAYER = "获取当前回合的玩家";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_PLAYER_OF_TURN = "获取某个回合的玩家";

        /// <summary>
        /// Armor nodes that add a fixed amount, add armor, and lose armor. The first two labels
        /// differ only by 固定数量 ('fixed amount').
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之增加固定数量护甲")]
        public const string EDITOR_NODE_ADD_AMOUNT_OF_ARMOR = "增加固定数量护甲";

        [TranslateMsg("动作图编辑器中动作节点名称之增加护甲")]
        public const string EDITOR_NODE_ADD_ARMOR = "增加护甲";

        [TranslateMsg("动作图编辑器中动作节点名称之失去护甲")]
        public const string EDITOR_NODE_LOSE_ARMOR = "失去护甲";
        
        [TranslateMsg("动作图编辑器中动作节点名称之获取卡牌法术伤害")]
        public const string EDITOR_NODE_NAME_GET_CARD_SPELL_DAMAGE = "获取卡牌法术伤害";

        /// <summary>
        /// 延迟区 ('delay zone') and, further on, 暂存区 ('staging area') are player zones. The card-move
        /// labels near the end of this file also name them.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家延迟区")]
        public const string EDITOR_NODE_NAME_GET_HEAD = "获取玩家延迟区";

        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家技能")]
        public const string EDITOR_NODE_NAME_GET_SKILL = "获取玩家技能";

        [TranslateMsg("动作图编辑器中动作节点名称之复原技能")]
        public const string EDITOR_NODE_RESET_SKILL = "复原技能";

        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家道具")]
        public const string EDITOR_NODE_NAME_GET_ITEM = "获取玩家道具";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_PLAYER_HAS_ITEM = "玩家是否装备道具";

        [TranslateMsg("动作图编辑器中动作节点名称之摧毁道具")]
        public const string EDITOR_NODE_DESTROY_ITEM = "摧毁道具";

        [TranslateMsg("动作图编辑器中动作节点名称之获取玩家暂存区")]
        public const string EDITOR_NODE_NAME_GET_WARP = "获取玩家暂存区";

        /// <summary>
        /// 灵力 ('spirit power') comes as a current value and an upper limit. Each has get, set and
        /// add nodes, and the set and add labels below keep that split.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取当前灵力值")]
        public const string EDITOR_NODE_NAME_GET_GEM = "获取当前灵力值";

        [TranslateMsg("动作图编辑器中动作节点名称之获取灵力上限")]
        public const string EDITOR_NODE_NAME_GET_MAX_GEM = "获取灵力上限";

        /// <summary>
        /// The label text is what users see.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之设置当前灵力值")]
        public const string EDITOR_NODE_SET_GEM = "设置当前灵力值";

        [TranslateMsg("动作图编辑器中动作节点名称之增加当前灵力值")]
        public const string EDITOR_NODE_ADD_GEM = "增加当前灵力值";

        [TranslateMsg("动作图编辑器中动作节点名称之设置灵力上限")]
        public const string EDITOR_NODE_SET_MAX_GEM = "设置灵力上限";

        [TranslateMsg("动作图编辑器中动作节点名称之增加灵力上限")]
        public const string EDITOR_NODE_ADD_MAX_GEM = "增加灵力上限";

        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_FAITHDUEL = "信仰对决";

        /// <summary>
        /// The full-width （过时） suffix marks this label as obsolete in the text users see. Several
        /// other labels in the class use the same suffix.
        /// </summary>
        [TranslateMsg("编辑器/卡牌-节点名称")]
        public const string EDITOR_NODE_NAME_GET_PILE_OBSOLETE = "获取牌堆（过时）";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_PLAYER_TURN_COUNT = "获取玩家的当前回合数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_IS_OFFENSIVE_PLAYER = "玩家是否是先手";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_ALL_PLAYERS = "获取所有玩家";

        /// <summary>
        /// Fatigue layers (疲劳层数) have get, set, add and take-fatigue-damage nodes. The fatigue
        /// event and fatigue count labels come later.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_FATIGUE = "获取疲劳层数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_SET_FATIGUE = "设置疲劳层数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_ADD_FATIGUE = "增加疲劳层数";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_TAKE_FATIGUE_DAMAGE = "受到疲劳伤害";

        // 节点参数 TargetName
        [TranslateMsg("节点参数 TargetName", "节点参数名称")]
        public const string EDITOR_PARAM_TARGET_NAME = "目标名";
        
        /// <summary>
        /// The input label 'spell card'. Its TranslateMsg note places it under getting spell
        /// damage, the node named by EDITOR_NODE_NAME_GET_CARD_SPELL_DAMAGE.
        /// </summary>
        [TranslateMsg("节点参数-获取法术伤害/输入", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SPELL_CARD = "法术牌";
        
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SET_GEM_EVENT = "设置灵力值事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SET_MAX_GEM_EVENT = "设置最大灵力值事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITH_DUEL_EVENT = "信仰对决事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FATIGUE_EVENT = "疲劳事件";
        
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FATIGUE_COUNT = "疲劳层数";
        
        /// <summary>
        /// Labels for the faith-duel node: whether it was won, the filter, the filtered card, one's
        /// own card and the opponent's card.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_WIN = "是否胜利";
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_FILTER = "筛选条件";
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_FILTER_CARD = "筛选卡牌";
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_SELF_CARD = "己方卡牌";
        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FAITHDUEL_OPPONENT_CARD = "对方卡牌";

        /// <summary>
        /// This obsolete label and the next one differ only by the （过时） suffix, so without it both
        /// nodes would show the same text.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_CHECK_CARD_PILE_OBSOLETE = "卡牌所在牌堆判断（过时）";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_CHECK_CARD_PILE = "卡牌所在牌堆判断";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_PILE_NAME = "获取牌堆名";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_OWNER_OF_PILE = "获取牌堆所属玩家";

        [TranslateMsg("编辑器-参数名称 PileName", "节点参数名称")]
        private const string EDITOR_PARAM_PILE_NAME = "牌堆名";
        
        [TranslateMsg("编辑器-参数名称 IsChanged", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_IS_CHANGED = "是否已改变";

        /// <summary>
        /// Buff (增益) nodes: get a property, get one buff's definition, get all buffs on a card, and
        /// set or check property visibility.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_BUFF_PROP = "获取增益属性";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_DEFINE_OF_BUFF = "获取单个增益的定义";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_GET_ALL_BUFFS_ON_CARD = "获取卡牌上的所有增益";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_SET_BUFF_PROP_VISIBILITY = "设置增益属性可见性";

        [TranslateMsg("编辑器-节点名称")]
        private const string EDITOR_NODE_NAME_IS_BUFF_PROP_VISIBLE_TO = "增益属性是否可见";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_REMOVE_BUFF_EVENT = "移除增益事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_ENTER_FIELD_EVENT = "入场事件";

        /// <summary>
        /// Mass (群体) event labels for adding buffs, entering the field, returning to hand,
        /// shuffling into the deck, moving to the delay zone and moving cards.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MASS_ADD_BUFF_EVENT = "群体添加增益事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MASS_ENTER_FIELD_EVENT = "群体入场事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MASS_RETURN_HAND_EVENT = "群体进入手牌事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MASS_SHUFFLE_TO_DECK_EVENT = "群体洗入牌库事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MASS_MOVE_TO_HEAD_EVENT = "群体置入延迟区事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_MASS_MOVE_CARD_EVENT = "群体移动卡牌事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_VISIBLE = "可见";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_BUFF_PROP_CHANGED_EVENT = "增益属性更改事件";

        [TranslateMsg("节点参数", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_BUFF_PROP_VISIBILITY_CHANGED_EVENT = "增益属性可见性更改事件";

        /// <summary>
        /// Public card-move node labels, one per destination: deck, hand, field, item slot, delay
        /// zone, graveyard and staging area.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_DECK = "卡牌洗入牌库";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_HAND = "卡牌移回手牌";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_FIELD = "卡牌置入战场";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_ITEM = "卡牌装备到道具栏";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_HEAD = "卡牌置入延迟区";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_GRAVE = "卡牌置入墓地";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_MOVE_TO_WARP = "卡牌移动到暂存区";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EQUIP_EVENT = "装备事件";
    }
}
