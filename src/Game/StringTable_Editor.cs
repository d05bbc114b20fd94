/*
 * Holds the card editor's text as more constants on the same partial StringTable class. It starts
 * with default names, dialogs and errors, then gives labels for node graph parts: node types,
 * categories, parameter names, node names, effect kinds, event names and data type names. Most
 * groups pass a TranslateContext constant, declared just above the group, as the second
 * TranslateMsg argument, so equal texts in different groups are marked apart. Several entries are
 * templates with {0} or {1} placeholders, which a caller fills in the order shown.
 */
using MukioI18n;

namespace Game
{
    public partial class StringTable
    {
        /// <summary>
        /// Default names for a new card pool and a new skin. Both are fixed texts with no numbering
        /// placeholder.
        /// </summary>
        [TranslateMsg("编辑器中新建卡池的默认名称")]
        public const string EDITOR_NEW_CARDPOOL_DEFAULT_NAME = "新建卡池";
        [TranslateMsg("编辑器中新建皮肤的默认名称")]
        public const string EDITOR_NEW_SKIN_DEFAULT_NAME = "新建皮肤";
        /// <summary>
        /// Per its note, this is the default property name placed on a buff's property modifier
        /// inside an action graph. It equals the EDITOR_PARAM_NAME_PROPERTY_NAME text but carries
        /// no context.
        /// </summary>
        [TranslateMsg("编辑器的动作流程图中的增益节点的属性修整器关联属性默认名称")]
        public const string EDITOR_ACTIONGRAPH_BUFF_PROP_NAME_DEFAULT = "属性名称";

        /// <summary>
        /// Two placeholders, name first and version second: a pool named Base at version 3 becomes
        /// Base（版本3）, with full-width parentheses. Swapping the arguments would print the version
        /// where the name belongs.
        /// </summary>
        [TranslateMsg("卡池名模板，{0}为卡池名，{1}为卡池版本")]
        public const string EDITOR_CARDPOOL_NAME_VERSION_TEMPLATE = "{0}（版本{1}）";
        /// <summary>
        /// The same template with a leading middle dot, so Base at version 3 becomes ·Base（版本3）.
        /// Both templates share one note, so the dot is the only visible difference between the two
        /// entries.
        /// </summary>
        [TranslateMsg("卡池名模板，{0}为卡池名，{1}为卡池版本")]
        public const string EDITOR_CARDPOOL_NAME_VERSION_TEMPLATE_DOT = "·{0}（版本{1}）";
        /// <summary>
        /// Fallback name for a card pool that its note calls lost.
        /// </summary>
        [TranslateMsg("丢失的卡池名称")]
        public const string EDITOR_UNKNOWN_CARD_POOL = "未知卡池";

        /// <summary>
        /// Appends a copy marker to {0}: copying Fireball gives Fireball（复制）. Formatting an already
        /// copied name again appends a second marker, because the template adds text to whatever
        /// {0} holds.
        /// </summary>
        [TranslateMsg("复制的卡牌与增益名称的后缀")]
        public const string EDITOR_COPY_SUFFIX = "{0}（复制）";

        /// <summary>
        /// The save and don't-save button labels share one note about leaving an edit page with
        /// unsaved work. Neither text has a placeholder.
        /// </summary>
        [TranslateMsg("尝试退出编辑页面，但没有保存情况下的按钮名称")]
        public const string SAVE = "保存";
        [TranslateMsg("尝试退出编辑页面，但没有保存情况下的按钮名称")]
        public const string DONT_SAVE = "不保存";
        /// <summary>
        /// The delete warning says that every node using a removed action definition becomes
        /// invalid, and asks for confirmation. EDITOR_WARNING_UNSAVED_CHANGES offers to save the
        /// pool before leaving.
        /// </summary>
        [TranslateMsg("编辑器中当玩家删除一个节点的时候发出的警告")]
        public const string EDITOR_WARNING_DELETE_ACTION_DFINE = "删除一个动作定义会导致所有使用它的节点无效，确定要这么做吗？";
        [TranslateMsg("编辑器中当玩家离开编辑界面但是还有没保存的更改的时候的警告")]
        public const string EDITOR_WARNING_UNSAVED_CHANGES = "你有未保存的改动，是否先保存卡池再离开编辑界面？";
        /// <summary>
        /// Delete confirmation for a card pool. The next two texts refuse deleting or modifying the
        /// standard pool, so they are statements rather than questions.
        /// </summary>
        [TranslateMsg("编辑器中询问玩家是否要删除卡池")]
        public const string EDITOR_DIALOG_CONFIRM_DELETE_CARDPOOL = "你是否要删除这个卡池？";
        [TranslateMsg("编辑器中提示玩家不能删除官方标准卡池")]
        public const string EDITOR_DIALOG_CANNOT_DELETE_STANDARD_CARDPOOL = "你不能删除标准卡池";
        [TranslateMsg("编辑器中提示玩家不能修改官方标准卡池")]
        public const string EDITOR_DIALOG_CANNOT_MODIFY_STANDARD_CARDPOOL = "你不能修改标准卡池";
        /// <summary>
        /// {0} is the copied card's name and {1} the buff's name. The question asks whether to copy
        /// the buff too and says the original buff stays referenced otherwise, so the text expects
        /// a yes-or-no answer.
        /// </summary>
        [TranslateMsg("编辑器中询问玩家是否要在复制卡牌的时候复制引用的增益")]
        public const string EDITOR_DIALOG_CONFIRM_COPY_BUFF = "你复制的卡牌“{0}”中包含了增益“{1}”，是否也复制该增益？否则将保留对原增益的引用。";
        /// <summary>
        /// Connection errors for the graph editor. The first says linked inputs and outputs must
        /// have convertible types, the second that value outputs may link only to value inputs, and
        /// the third that an action definition with the same name already exists.
        /// </summary>
        [TranslateMsg("编辑器错误提示")]
        public const string EDITOR_ERROR_INVALID_TYPE_CONNECT = "相互连接的输入输出类型必须可以相互转化";
        [TranslateMsg("编辑器错误提示")]
        public const string EDITOR_ERROR_OUTPUT_CONNECT_INPUT = "值输出只能与值输入相互连接";
        [TranslateMsg("编辑器错误提示")]
        public const string EDITOR_ERROR_ACTION_DEFINE_NAME_ALREADY_EXIST = "已存在具有相同名称的动作定义";
        /// <summary>
        /// Generic name checks: one for a name already in use, one asking for a name when none is
        /// given. Both end with a full-width exclamation mark.
        /// </summary>
        [TranslateMsg("尝试添加重复名称的错误提示")]
        public const string EDITOR_ERROR_NAME_TAKEN = "该名称已被使用！";
        [TranslateMsg("尝试添加空名称的错误提示")]
        public const string EDITOR_ERROR_NAME_EMPTY = "请输入名称！";

        /// <summary>
        /// Node type labels under CONTEXT_NODE_TYPE: action, function and event. NODE_TYPE_EVENT
        /// has the same text as EDITOR_NODE_CATEGORY_EVENT and EDITOR_PARAM_NAME_EVENT, and each of
        /// these passes a different context.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_NODE_TYPE = "节点类型";
        [TranslateMsg("节点类型", CONTEXT_NODE_TYPE)]
        public const string NODE_TYPE_ACTION = "动作";
        [TranslateMsg("节点类型", CONTEXT_NODE_TYPE)]
        public const string NODE_TYPE_FUNCTION = "函数";
        [TranslateMsg("节点类型", CONTEXT_NODE_TYPE)]
        public const string NODE_TYPE_EVENT = "事件";

        /// <summary>
        /// Category labels for grouping nodes. All pass CONTEXT_NODE_CATEGORY and a note written as
        /// a slash path. EDITOR_NODE_CATEGORY_NONE and EDITOR_NODE_CATEGORY_OTHER are separate
        /// labels, one for no category and one for a catch-all.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_NODE_CATEGORY = "节点分类";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_NONE = "无";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_GAME = "游戏";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_PLAYER = "玩家";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_PILE = "牌堆";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_CARD = "卡牌";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_BUFF = "增益";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_EVENT = "事件";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_EVENT_RECORD = "事件记录";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_COLLECTION_OPERATION = "集合运算";
        /// <summary>
        /// EDITOR_NODE_CATEGORY_MAP has the same text as EDITOR_TYPE_NAME_PAIR, while
        /// EDITOR_TYPE_NAME_MAP uses a longer text. The category name therefore matches the pair
        /// type's label, not the map type's.
        /// </summary>
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_MAP = "映射";
        /// <summary>
        /// EDITOR_NODE_CATEGORY_ACTION uses a different word for action than NODE_TYPE_ACTION and
        /// EDITOR_PARAM_NAME_ACTION, which share the same text with each other.
        /// </summary>
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_ACTION = "行动";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_EFFECT = "效果";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_CARD_SNAPSHOT = "卡牌快照";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_CARD_DEFINE = "卡牌定义";
		[TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
		public const string EDITOR_NODE_CATEGORY_EVENT_ENTRY_NODE = "事件入口";
        [TranslateMsg("编辑器/节点分类", CONTEXT_NODE_CATEGORY)]
        public const string EDITOR_NODE_CATEGORY_OTHER = "其他";

        /// <summary>
        /// Parameter names pass CONTEXT_NODE_PARAM_NAME. Several match a data type name further
        /// down, such as the pile, card snapshot and card definition entries; only the note and
        /// context differ between such pairs.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_NODE_PARAM_NAME = "节点参数名称";
        /// <summary>
        /// These five parameter names carry no TranslateMsg attribute, unlike the entries that
        /// follow, so they are plain constants without a note or context.
        /// </summary>
        public const string EDITOR_PARAM_NAME_PLAYER = "玩家";
        public const string EDITOR_PARAM_NAME_CARD = "卡牌";
		public const string EDITOR_PARAM_NAME_BUFF_DEFINE = "增益定义";
		public const string EDITOR_PARAM_NAME_TAG_LIST = "标签列表";
		public const string EDITOR_PARAM_NAME_TARGET_CARD = "目标卡牌";
		/// <summary>
		/// EDITOR_PARAM_NAME_BUFF and EDITOR_PARAM_NAME_IS_BUFF_REMOVED label a buff port and a
		/// true-or-false port telling whether that buff was removed.
		/// </summary>
		[TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
		public const string EDITOR_PARAM_NAME_BUFF = "增益";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_IS_BUFF_REMOVED = "增益是否移除";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_CARD_SNAPSHOT = "卡牌快照";
        /// <summary>
        /// Port names for a drawn card, the opponent player and a moved card.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_DRAWN_CARD = "抽到的卡";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_OPPONENT_PLAYER = "对手玩家";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_MOVED_CARD = "移动的卡牌";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_PILE = "牌堆";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_COLLECTION = "集合";
        /// <summary>
        /// COUNT labels an amount and REPEAT_TIME a number of repetitions. CONDITION and
        /// FILTERING_CARD label a condition and the card being filtered.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_COUNT = "数量";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_REPEAT_TIME = "重复次数";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_CONDITION = "条件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_FILTERING_CARD = "被过滤的卡牌";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_HANDS = "手牌";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_SELECTED_CARD = "所选卡牌";
        /// <summary>
        /// Event parameter names start with the general event and event record entries. Then comes
        /// one label for each specific event kind: property change, seal, draw, burn, damage, heal
        /// and death. Last is EVENT_TYPE for the kind itself.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_EVENT = "事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_EVENT_RECORD = "事件记录";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_PROP_CHANGE_EVENT = "属性更改事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_SILENCE_EVENT = "封印事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_DRAW_EVENT = "抽牌事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_BURN_EVENT = "爆牌事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_DAMAGE_EVENT = "伤害事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_HEAL_EVENT = "治疗事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_DEATH_EVENT = "死亡事件";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_EVENT_TYPE = "事件类型";
        /// <summary>
        /// DAMAGE and BASE_DAMAGE are two distinct labels, damage and base damage.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_DAMAGE = "伤害";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_BASE_DAMAGE = "基础伤害";
        /// <summary>
        /// PROPERTY_NAME, KEY and VALUE label the parts of a named or keyed value. OPERATOR and
        /// RESULT label an operator choice and an output.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_PROPERTY_NAME = "属性名称";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_KEY = "键";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_VALUE = "值";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_OPERATOR = "运算符";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_RESULT = "结果";
        /// <summary>
        /// A and B are Latin letters but are still marked for translation, labelling two operands.
        /// BOOLEAN uses the same text as EDITOR_TYPE_NAME_BOOL.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_A = "A";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_B = "B";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_BOOLEAN = "真值";
        /// <summary>
        /// ACTION and ELSE_ACTION label an action port and an otherwise-action port.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_ACTION = "动作";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_ELSE_ACTION = "否则动作";
        [TranslateMsg("编辑器-参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGETS = "目标卡牌集合";
        /// <summary>
        /// CARD_REFERENCE's text is shorter than EDITOR_TYPE_NAME_CARD_REFERENCE's, which spells
        /// out card definition reference.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_CARD_REFERENCE = "卡牌引用";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_CARD_DEFINE = "卡牌定义";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TAG = "标签";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_ELEMENT = "元素";
        /// <summary>
        /// IS_DECK_TOP labels a true-or-false input asking whether to place the card on top of the
        /// deck.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_IS_DECK_TOP = "是否置于牌库顶";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_KEYWORD = "关键词";
        [TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_CARD_TYPE = "卡牌类型";
		/// <summary>
		/// CARD_POOL_REFERENCE matches EDITOR_TYPE_NAME_CARD_POOL_REFERENCE word for word; only the
		/// note and context differ.
		/// </summary>
		[TranslateMsg("编辑器/参数名称", CONTEXT_NODE_PARAM_NAME)]
		public const string EDITOR_PARAM_NAME_CARD_POOL_REFERENCE = "卡池引用";

		/// <summary>
		/// The three node documentation contexts set the named argument allowTextChange to true,
		/// which no other context here does. Their texts name a node summary, a node example and a
		/// port summary.
		/// </summary>
		[TranslateContext(allowTextChange = true)]
		public const string CONTEXT_NODE_DOC_SUMMARY = "节点文档说明";
		[TranslateContext(allowTextChange = true)]
        public const string CONTEXT_NODE_DOC_EXAMPLE = "节点文档示例";
        [TranslateContext(allowTextChange = true)]
        public const string CONTEXT_NODE_DOC_PORT_SUMMARY = "节点端口说明";
		/// <summary>
		/// Node names from here on pass only a note and no context. Where a node name equals
		/// another group's text, as the add buff node does with the add buff event, only the other
		/// side carries a context.
		/// </summary>
		[TranslateMsg("编辑器中的节点图里输入节点的名字")]
		public const string EDITOR_NODE_NAME_INPUT = "输入节点";
        [TranslateMsg("编辑器中的节点图里输出节点的名字")]
        public const string EDITOR_NODE_NAME_OUTPUT = "输出节点";
        [TranslateMsg("编辑器中未知的节点名称")]
        public const string EDITOR_NODE_NAME_UNKNOWN = "未知节点";
        /// <summary>
        /// Operation and constant node names: integer operation, logic operation and compare, then
        /// branch and repeat actions. After them come the three fixed-value nodes for a constant
        /// integer, string or true-or-false value.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_INTEGER_OPERATION = "整数运算";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_LOGIC_OPERATION = "逻辑运算";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_COMPARE = "比较";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_BRANCH_ACTION = "分支动作";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_FOR_ACTION = "重复动作";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_INTEGER_CONST = "固定整数";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_STRING_CONST = "固定字符串";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_BOOLEAN_CONST = "固定真值";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_THIS_CARD = "这张卡牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_PILE = "获取牌堆";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_SPELL_DAMAGE = "获取法术伤害";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_TARGET = "获取目标";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_DRAW_TARGET_CARD = "抽目标卡牌";
        /// <summary>
        /// The two select-one nodes differ only in choosing from cards or from card definitions.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_SELECT_ONE_FROM_MANY_CARDS = "从一定数量的卡牌中选择一张";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_SELECT_ONE_FROM_MANY_DEFINES = "从一定数量的卡牌定义中选择一张";
        /// <summary>
        /// Player nodes: getters for hand, graveyard and deck cards, a setter and getter pair for
        /// player properties, and getters for the player's hero and opponent.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_PLAYER_HAND_CARDS = "获取玩家的手牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_PLAYER_GRAVE_CARDS = "获取玩家的墓地卡牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_PLAYER_DECK_CARDS = "获取玩家牌库中的卡牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_SET_PLAYER_PROP = "设置玩家属性";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_PLAYER_PROP = "获取玩家属性";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_MASTER = "获取玩家英雄";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_PLAYER_OPPONENT = "获取玩家对手";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_DISCARD = "丢弃卡牌";
        /// <summary>
        /// Two condition filters: one applies to any given cards, and the other's text limits it to
        /// cards in the deck.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_FILTER_CARDS_WITH_CONDITION = "过滤满足条件的卡牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARDS_IN_DECK_WITH_CONDITION = "获取牌库中满足条件的卡牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARDS_IN_PILE = "获取牌堆中的牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARDS_COUNT = "获取卡牌数量";
        /// <summary>
        /// IS_PLAYER_PILE_CHANGED names a check on whether a player's pile changed, and GET_OWNER
        /// names the node that gets a card's owner.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_IS_PLAYER_PILE_CHANGED = "玩家牌堆是否发生改变";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_OWNER = "获取卡牌拥有者";
        /// <summary>
        /// GET_PROPERTY and SET_PROPERTY are the general property nodes. GET_COST, GET_ATTACK and
        /// GET_MAX_LIFE name dedicated getters for three fixed values.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_PROPERTY = "获取属性";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_SET_PROPERTY = "设置属性";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_COST = "获取花费";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_ATTACK = "获取攻击力";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_MAX_LIFE = "获取最大生命值";
        /// <summary>
        /// GET_UNIQUE_PROPERTY_NAME labels a node that gets a unique property name.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_UNIQUE_PROPERTY_NAME = "获取唯一属性名";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_ADD_BUFF = "添加增益";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_IS_SPELL = "是否为法术牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_IS_TOKEN = "是否为衍生牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_REMOVE_BUFF = "移除增益";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_HAS_BUFF = "是否具有增益";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_SET_BUFF_PROP = "设置增益属性";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_THIS_BUFF = "该增益";
        /// <summary>
        /// This note is written as a slash path through editor, card and type check, unlike the
        /// plain node-name note on its neighbours.
        /// </summary>
        [TranslateMsg("编辑器/卡牌/卡牌类型判断/节点名称")]
        public const string EDITOR_NODE_NAME_CHECK_CARD_TYPE = "卡牌类型判断";
        /// <summary>
        /// Card definition nodes: get all definitions, get one, get a list, test a definition for a
        /// tag, and get a random one.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_CARD_DEFINE = "获取所有卡牌定义";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_DEFINE = "获取卡牌定义";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_DEFINE_ARRAY = "获取卡牌定义列表";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_CARD_DEFINE_HAS_TAG = "卡牌定义是否具有标签";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_RANDOM_CARD_DEFINE = "获取随机卡牌定义";
        /// <summary>
        /// The three create-token nodes differ by where the new card goes: into the hand, shuffled
        /// into the deck, or onto the field. These places match the hand, deck and field pile
        /// names.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_TO_HAND = "创建衍生卡并置入手牌";
        /// <summary>
        /// The two random-target damage nodes differ by the word spell. The first deals plain
        /// damage and the second spell damage, each a fixed amount to a fixed number of random
        /// targets.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_SPECIFIC_DAMAGE_TO_SPECIFIC_NUMBER_OF_RANDOM_TARGET = "对固定数量的随机目标造成固定伤害";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_SPECIFIC_SPELL_DAMAGE_TO_SPECIFIC_NUMBER_OF_RANDOM_TARGET = "对固定数量的随机目标造成固定法术伤害";
        /// <summary>
        /// HEAL_TARGETS and HEAL_SPECIFIC_AMOUNT_TO_TARGETS both heal target cards; only the second
        /// text states a fixed heal amount.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_HEAL_TARGETS = "治疗目标卡牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_HEAL_SPECIFIC_AMOUNT_TO_TARGETS = "对目标卡牌造成固定治疗";
        /// <summary>
        /// Board getters for all servants, enemy servants, friendly characters, enemy characters
        /// and all characters. The servant and character words match the two GAME_TARGET_TYPE
        /// texts.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_SERVANTS = "获取所有仆从";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_ENEMY_SERVANTS = "获取敌方仆从";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_FRIEND_CHARACTERS = "获取友方角色";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_ENEMY_CHARACTERS = "获取敌方角色";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_CHARACTERS = "获取所有角色";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_RANDOM_CARD = "获取随机卡牌";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_SHUFFLE_TO_DECK = "创建衍生卡并洗入牌库";
        /// <summary>
        /// The freeze node's text is the bare restrain word, the same as KEYWORD_NAME_SHACKLE and
        /// EDITOR_EVENT_NAME_SHACKLE. The silence node uses a silence word that no seal entry uses.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_FREEZE = "禁锢";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_SILENCE = "沉默";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_TO_FIELD = "创建衍生卡并置入战场";
        /// <summary>
        /// Spell damage to targets versus to random targets: the second text describes one fixed
        /// amount split among random targets, not a full hit on each.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_SPECIFIC_SPELL_DAMAGE_TO_TARGETS = "对目标造成固定法术伤害";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_SPECIFIC_SPELL_DAMAGE_TO_RANDOM_TARGETS = "造成固定法术伤害并分配给随机目标";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_DESTROY = "消灭";
		/// <summary>
		/// Variable and collection nodes: get and set a variable, create a collection, add an
		/// element, subtract one collection from another, count elements, and filter.
		/// </summary>
		[TranslateMsg("编辑器中的节点名称")]
		public const string EDITOR_NODE_NAME_GET_VARIABLE = "获取变量";
		[TranslateMsg("编辑器中的节点名称")]
		public const string EDITOR_NODE_NAME_SET_VARIABLE = "设置变量";
		[TranslateMsg("编辑器中的节点名称")]
		public const string EDITOR_NODE_NAME_CREATE_ARRAY = "创建集合";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_ADD_ELEMENT_TO_ARRAY = "向集合添加元素";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_EXCEPT = "集合相减";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_GET_COUNT = "获取元素数量";
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_WHERE = "筛选";
        /// <summary>
        /// SIMPLE_DRAW_CARD is a draw node separate from DRAW_TARGET_CARD, whose text names drawing
        /// a target card.
        /// </summary>
        [TranslateMsg("编辑器中的节点名称")]
        public const string EDITOR_NODE_NAME_SIMPLE_DRAW_CARD = "简单抽牌";

		/// <summary>
		/// Effect names and effect tags get their own contexts. EDITOR_EFFECT_NAME_DEFAULT is the
		/// default effect name, and the four kinds below are active, passive, event and aura
		/// effects.
		/// </summary>
		[TranslateContext]
		public const string CONTEXT_EFFECT_NAME = "效果名";
		[TranslateContext]
        public const string CONTEXT_EFFECT_TAG = "效果标签";
		[TranslateMsg("效果默认名称",CONTEXT_EFFECT_NAME)]
		public const string EDITOR_EFFECT_NAME_DEFAULT = "效果";
		[TranslateMsg("编辑器中效果类型名称", CONTEXT_EFFECT_NAME)]
		public const string EDITOR_EFFECT_NAME_ACTIVE_EFFECT = "主动效果";
        [TranslateMsg("编辑器中效果类型名称", CONTEXT_EFFECT_NAME)]
        public const string EDITOR_EFFECT_NAME_PASSIVE_EFFECT = "被动效果";
        [TranslateMsg("编辑器中效果类型名称", CONTEXT_EFFECT_NAME)]
        public const string EDITOR_EFFECT_NAME_EVENT_EFFECT = "事件效果";
        [TranslateMsg("编辑器中效果类型名称", CONTEXT_EFFECT_NAME)]
        public const string EDITOR_EFFECT_NAME_AURA_EFFECT = "光环效果";
        /// <summary>
        /// Effect property names carry no context. They name the piles where an effect is live, the
        /// actions run when it turns on and off, the piles it reaches, and the condition for
        /// affecting a card.
        /// </summary>
        [TranslateMsg("编辑器中效果的属性名称")]
        public const string EDITOR_EFFECT_PROP_NAME_PILE_LIST = "生效区域";
        [TranslateMsg("编辑器中效果的属性名称")]
        public const string EDITOR_EFFECT_PROP_NAME_ON_ENABLE_ACTION = "生效动作";
        [TranslateMsg("编辑器中效果的属性名称")]
        public const string EDITOR_EFFECT_PROP_NAME_ON_DISABLE_ACTION = "失效动作";
        [TranslateMsg("编辑器中效果的属性名称")]
        public const string EDITOR_EFFECT_PROP_NAME_RANGE_LIST = "作用区域";
        [TranslateMsg("编辑器中效果的属性名称")]
        public const string EDITOR_EFFECT_PROP_NAME_AFFECT_CONDITION = "作用条件";
	    /// <summary>
	    /// Effect tags reuse texts from elsewhere, each under a separate context. PLAYED matches
	    /// KEYWORD_NAME_BATTLECRY and EDITOR_EVENT_NAME_COMEONSTAGE, LASTWORDS matches
	    /// KEYWORD_NAME_DEATHRATTLE, and TRAP matches KEYWORD_NAME_TRAP.
	    /// </summary>
	    [TranslateMsg("编辑器/效果标签", CONTEXT_EFFECT_TAG)]
        public const string EDITOR_EFFECT_TAG_NAME_PLAYED = "宣言";
        [TranslateMsg("编辑器/效果标签", CONTEXT_EFFECT_TAG)]
        public const string EDITOR_EFFECT_TAG_NAME_LASTWORDS = "遗言";
        [TranslateMsg("编辑器/效果标签", CONTEXT_EFFECT_TAG)]
        public const string EDITOR_EFFECT_TAG_NAME_TRAP = "陷阱";

        /// <summary>
        /// Event names pass CONTEXT_EVENT_NAME. The two templates below take one event name each.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_EVENT_NAME = "事件名称";
        /// <summary>
        /// {0} receives an event name. Formatting the turn start text with
        /// EDITOR_EVENT_NAME_BEFORE_TEMPLATE gives its at-the-time form, and with
        /// EDITOR_EVENT_NAME_AFTER_TEMPLATE its after form.
        /// </summary>
        [TranslateMsg("事件名称模板（{0}为事件名）", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_BEFORE_TEMPLATE = "{0}时";
        [TranslateMsg("事件名称模板（{0}为事件名）", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_AFTER_TEMPLATE = "{0}后";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_TURN_START = "回合开始";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_USE = "使用卡牌";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_ARMOR_CHANGE = "护甲改变";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_TURN_END = "回合结束";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SILENCE = "封印";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_ATTACK = "攻击";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_DAMAGE = "伤害";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_HEAL = "治疗";
        /// <summary>
        /// The death text holds two words joined by a slash, death and destroyed, so one label
        /// covers both.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_DEATH = "死亡/摧毀";
        /// <summary>
        /// SECRETTRIGGER uses the trap word, and MISSIONCOMPLETE uses a word for task that differs
        /// from the one in KEYWORD_NAME_MISSION.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SECRETTRIGGER = "陷阱触发";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MISSIONCOMPLETE = "任务完成";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_COMEONSTAGE = "宣言";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_INIT = "初始化";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_START = "对战开始";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_GAMEEND = "游戏结束";
        /// <summary>
        /// INITREPLACE names replacing the starting hand. SETMAXGEM and SETGEM use the same
        /// resource word as CARDVIEW_SORTTYPE_COST.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_INITREPLACE = "初始手牌替换";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SETMAXGEM = "设置最大灵力";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_BURN = "爆牌";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_REBORN = "复活";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_ENTERFIELD = "入场";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_REVEAL = "揭示";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_DRAW = "抽卡";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_FATIGUE = "疲劳";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_DISCARD = "弃牌";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SETGEM = "设置灵力";
        /// <summary>
        /// SETDEFINE is labelled transform, matching EDITOR_EVENT_NAME_MASS_SET_CARD_DEFINE.
        /// REVEALDUEL has the same text as KEYWORD_NAME_FAITHDUEL.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SETDEFINE = "变形";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_REVEALDUEL = "信仰对决";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_ELEMENT = "元素融合";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_EQUIP = "装备道具";
        /// <summary>
        /// UNKNOWN is the fallback event label and ANY labels any event. Both sit between the fixed
        /// game events and the buff, move and visibility events.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_UNKNOWN = "未知事件";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_ANY = "任意事件";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_ADD_BUFF = "添加增益";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_REMOVE_BUFF = "移除增益";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SHACKLE = "禁锢";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MOVE_CARD = "卡牌移动";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_CARD_PROP_CHANGE = "卡牌属性变动";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_BUFF_PROP_CHANGE = "增益属性变动";
        /// <summary>
        /// Three visibility events, one each for a card, a card property and a buff property.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_CHANGE_CARD_VISIBILITY = "卡牌可见性变动";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_CHANGE_CARD_PROP_VISIBILITY = "卡牌属性可见性变动";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_CHANGE_BUFF_PROP_VISIBILITY = "增益属性可见性变动";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_REVEAL_CARD_DEFINE = "展示卡牌定义";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SET_CARD_PROP = "修改卡牌属性";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_BE_CHARGED = "蓄力";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SET_EVENT_VAR = "设置事件变量";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_AUTOCAST = "自动施放";
        /// <summary>
        /// Each mass event text is a single event's name prefixed with the word for group.
        /// MASS_SPLIT_DAMAGE is labelled split damage without that prefix, and MASS_MOVE_TO_HEAD's
        /// text names the delay area, echoing PILE_NAME_DELAY.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_ADD_BUFF = "群体添加增益";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_DAMAGE = "群体伤害";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_DISCARD = "群体弃牌";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_ENTER_FIELD = "群体入场";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_HEAL = "群体治疗";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_MOVE_CARD = "群体移动卡牌";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_MOVE_TO_HEAD = "群体移动至延迟区";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_RETURN_TO_HAND = "群体移回手牌";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_SEAL = "群体封印";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_SET_CARD_DEFINE = "群体变形";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_SHUFFLE_TO_DECK = "群体洗入牌库";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_MASS_SPLIT_DAMAGE = "分配伤害";
        /// <summary>
        /// Selection events for a card and a card definition come first. LIFESTEAL's text matches
        /// KEYWORD_NAME_DRAIN, and EFFECT_TRIGGER labels an effect activating.
        /// </summary>
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SELECT_CARD = "选择卡牌";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_SELECT_CARD_DEFINE = "选择卡牌定义";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_LIFESTEAL = "吸血";
        [TranslateMsg("事件名称", CONTEXT_EVENT_NAME)]
        public const string EDITOR_EVENT_NAME_EFFECT_TRIGGER = "效果发动";

        /// <summary>
        /// Data type names all use CONTEXT_EDITOR_TYPE. EDITOR_TYPE_NAME_UNKNOWN is the fallback,
        /// and EDITOR_TYPE_NAME_OBJECT labels the any type.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_EDITOR_TYPE = "编辑器数据类型";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_UNKNOWN = "未知类型";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_OBJECT = "任意类型";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_PAIR = "映射";
        /// <summary>
        /// Basic types: integer, real number, true-or-false, character and text, followed by
        /// collection, map collection and rule.
        /// </summary>
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_INT = "整数";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_FLOAT = "实数";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_BOOL = "真值";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CHAR = "字符";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_STRING = "文本";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_ARRAY = "集合";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_MAP = "映射集合";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_RULE = "规则";
        /// <summary>
        /// CARD_ENGINE is labelled game, the same text as EDITOR_NODE_CATEGORY_GAME.
        /// </summary>
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_ENGINE = "游戏";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_PLAYER = "玩家";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_PILE = "牌堆";
        /// <summary>
        /// Pile name collection and pile name range are types separate from
        /// EDITOR_TYPE_NAME_PILE_NAME near the end, which names a single pile name.
        /// </summary>
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_PILE_NAME_COLLECTION = "牌堆名集合";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_PILE_NAME_RANGE = "牌堆名范围";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_DEFINE = "卡牌定义";
        /// <summary>
        /// Reference types spell out their target: card definition reference, card pool reference
        /// and buff definition reference. CARD and BUFF use only the bare card and buff words.
        /// </summary>
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_REFERENCE = "卡牌定义引用";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_POOL_REFERENCE = "卡池引用";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD = "卡牌";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_SNAPSHOT = "卡牌快照";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_TYPE = "卡牌类型";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_KEYWORD = "关键词";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_TAG = "卡牌标签";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_KEYWORD_COLLECTION = "关键词集合";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_TAG_COLLECTION = "卡牌标签集合";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_BUFF_DEFINE = "增益定义";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_BUFF_REFERENCE = "增益定义引用";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_BUFF = "增益";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_EFFECT = "效果";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_EFFECT_TAG_COLLECTION = "效果标签集合";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_EVENT_ARG = "事件";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_EVENT_RECORD = "事件记录";
        /// <summary>
        /// Graph building blocks: property modifier, trigger, target checker, action value, action
        /// definition and action node. ACTION_NODE's text matches NODE_TYPE_ACTION.
        /// </summary>
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_PROP_MODIFIER = "属性修改器";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_TRIGGER_GRAPH = "触发器";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_TARGET_CHECKER = "目标检测器";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_ACTION_VALUE_REF = "动作值";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_ACTION_DEFINE = "动作定义";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_ACTION_NODE = "动作";
        /// <summary>
        /// The card property name types for getting and setting differ only by the parenthetical
        /// get or set. The card definition property name has only a get form.
        /// </summary>
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_PROP_GETTER_NAME = "卡牌属性名（获取）";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_PROP_SETTER_NAME = "卡牌属性名（设置）";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_CARD_DEFINE_PROP_GETTER_NAME = "卡牌定义属性名（获取）";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_EFFECT_TAG = "效果标签";
        /// <summary>
        /// Event variable name, pile name and event type close the list. EVENT_TYPE matches
        /// EDITOR_PARAM_NAME_EVENT_TYPE under a different context.
        /// </summary>
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_EVENT_VAR_NAME = "事件变量名";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_PILE_NAME = "牌堆名";
        [TranslateMsg("编辑器/数据类型名", CONTEXT_EDITOR_TYPE)]
        public const string EDITOR_TYPE_NAME_EVENT_TYPE = "事件类型";
    }
}
