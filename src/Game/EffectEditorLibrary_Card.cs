/*
 * Adds the card-related labels to the same static partial EffectEditorLibrary. These are node
 * names for token creation, card state, properties, visibility, damage and triggered abilities,
 * plus their parameter and event labels. Many constants here put the TranslateMsg attribute on the
 * same line as the declaration; the attribute still applies to that constant. Private labels here
 * can be read from the other parts of the class, and those parts' private labels can be read from
 * here.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// Token-card (衍生卡) nodes that create a card and send it to the item slot, the delay zone
        /// or a pile. All three are private.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_EQUIP_TO_ITEM = "创建衍生卡并装备到道具栏";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_TO_HEAD = "创建衍生卡并置入延迟区";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_CREATE_TOKEN_CARD_TO_PILE = "创建衍生卡并置入牌堆";

        /// <summary>
        /// 'Card keyword check'. EffectEditorLibrary_CardDefine.cs has a matching 'card define
        /// keyword check' node.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之卡牌关键词判断")]
        public const string EDITOR_NODE_IS_KEYWORDS = "卡牌关键词判断";

        [TranslateMsg("动作图编辑器中动作节点名称之获取当前生命值")]
        public const string EDITOR_NODE_NAME_GET_CURRENT_LIFE = "获取当前生命值";

        [TranslateMsg("动作图编辑器中动作节点名称之重置卡牌")] public const string EDITOR_NODE_RESET_CARD = "重置卡牌";

        [TranslateMsg("动作图编辑器中动作节点名称之强制攻击目标")] public const string EDITOR_NODE_FORCE_ATTACK = "强制攻击目标";

        [TranslateMsg("动作图编辑器中动作节点名称之本回合攻击次数增加一次")] public const string EDITOR_NODE_EXTRA_ATTACK = "本回合攻击次数增加一次";

        /// <summary>
        /// Nodes for valid use targets and valid attack targets. A set label,
        /// EDITOR_PARAM_NAME_VALID_TARGETS ('set of valid targets'), appears further down.
        /// </summary>
        [TranslateMsg("编辑器/卡牌_获取合法卡牌使用目标")] public const string EDITOR_NODE_GET_CARD_TARGETS = "获取合法卡牌使用目标";

        [TranslateMsg("编辑器/卡牌_获取合法攻击目标")] public const string EDITOR_NODE_GET_ATTACK_TARGETS = "获取合法攻击目标";

        [TranslateMsg("编辑器/卡牌-节点名称")] public const string EDITOR_NODE_REVEAL = "揭示卡牌";

        [TranslateMsg("编辑器/卡牌-节点名称")] public const string EDITOR_NODE_NAME_CARD_TAKE_CONTRL = "获得控制权";

        /// <summary>
        /// 蓄力 ('charge') nodes: whether charged, get level and set level. Their labels 已蓄力 and
        /// 蓄力层数, and the 蓄力事件 event label, are declared further down.
        /// </summary>
        [TranslateMsg("编辑器/卡牌-节点名称")] public const string EDITOR_NODE_IS_CHARGED = "是否已蓄力";

        [TranslateMsg("编辑器/卡牌-节点名称")] public const string EDITOR_NODE_GET_CHARGED_LEVEL = "获取蓄力层数";

        [TranslateMsg("编辑器/卡牌-节点名称")] public const string EDITOR_NODE_SET_CHARGED_LEVEL = "设置蓄力层数";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_UPDATE_CARDS_STATE = "强制更新游戏状态";

        /// <summary>
        /// 'Whether dying' (濒死). TranslateMsg marks two labels further down, 'check life &lt;= 0'
        /// and 'check pending destruction', as constants of this node, and marks 濒死 as its return
        /// value.
        /// </summary>
        [TranslateMsg("节点名称")] private const string EDITOR_NODE_NAME_IS_DEAD = "是否濒死";

        [TranslateMsg("动作图编辑器中动作节点名称之获取护甲值")] public const string EDITOR_NODE_NAME_GET_ARMOR = "获取护甲值";

        [TranslateMsg("动作图编辑器中动作节点名称之获取相邻卡牌")] public const string EDITOR_NODE_NAME_GET_NEARBY_CARD = "获取相邻卡牌";

        /// <summary>
        /// Card property nodes to get, set and get the name, with visibility set and check further
        /// on. EffectEditorLibrary.cs has matching buff-property visibility nodes.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_GET_CARD_PROPERTY = "获取卡牌属性";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_SET_CARD_PROPERTY = "设置卡牌属性";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_GET_CARD_PROPERTY_NAME = "获取卡牌属性名";

        /// <summary>
        /// 'Seal' and 'clone card'. A mass-seal event label appears below.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_SEAL = "封印";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_CLONE_CARD = "复制卡牌";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_SET_CARD_PROP_VISIBILITY = "设置卡牌属性可见性";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_IS_CARD_PROP_VISIBLE_TO = "卡牌属性是否可见";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_SET_CARD_VISIBILITY = "设置卡牌可见性";

        [TranslateMsg("编辑器-节点名称")] private const string EDITOR_NODE_NAME_IS_CARD_VISIBLE_TO = "卡牌是否可见";

        /// <summary>
        /// Tag-list and has-tag nodes. The card-define part has a matching tag-list node.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")] public const string EDITOR_NODE_NAME_GET_CARD_TAG_LIST = "获取卡牌标签列表";

        [TranslateMsg("编辑器-节点名称")] public const string EDITOR_NODE_NAME_CARD_HAS_TAG = "卡牌拥有标签";

        [TranslateMsg("是否濒死节点-常量", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_CHECK_HEALTH_ZERO = "检查生命值<=0";

        [TranslateMsg("是否濒死节点-常量", "节点参数名称")]
        private const string EDITOR_PARAM_NAME_CHECK_DESTROYED = "检查待摧毁";

        [TranslateMsg("是否濒死节点-返回值", "节点参数名称")] private const string EDITOR_PARAM_NAME_IS_DEAD = "濒死";

        /// <summary>
        /// 'Card that makes the attack', the attacker label that goes with force attack.
        /// </summary>
        [TranslateMsg("编辑器/参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_FORCE_ATTACKER = "发动攻击的卡牌";

        [TranslateMsg("编辑器/卡牌-是否已蓄力节点-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IS_CHARGED = "已蓄力";

        [TranslateMsg("编辑器/卡牌-是否已蓄力节点-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CHARGED_LEVEL = "蓄力层数";

        [TranslateMsg("编辑器节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VALID_TARGETS = "合法目标集合";

        [TranslateMsg("节点参数", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SELECTED_CARDS = "已选卡牌";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_CARD_PROP_CHANGE_EVENT = "卡牌属性更改事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_SET_CARD_DEFINE_EVENT = "设置卡牌定义事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_BE_CHARGED_EVENT = "蓄力事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_POSITION = "位置";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_CARD_PROP_VISIBILITY_CHANGED_EVENT = "卡牌属性可见性更改事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_CARD_VISIBILITY_CHANGED_EVENT = "卡牌可见性更改事件";

        [TranslateMsg("编辑器-卡牌-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_DISCARD_EVENT = "群体弃牌事件";

        [TranslateMsg("编辑器-卡牌-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_HEAL_EVENT = "群体治疗事件";

        [TranslateMsg("编辑器-卡牌-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_SEAL_EVENT = "群体封印事件";

        /// <summary>
        /// Damage nodes: plain damage, damage or spell damage, damage split among targets, and
        /// damage to a fixed number of random targets. Each of the last three has a twin whose
        /// label adds the （过时） suffix, and both twins stay public.
        /// </summary>
        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE = "造成伤害";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE = "造成伤害或法伤";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_OBSOLETE = "造成伤害或法伤（过时）";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_SPLIT_TO_TARGETS = "造成伤害或法伤并分配给目标";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_SPLIT_TO_TARGETS_OBSOLETE = "造成伤害或法伤并分配给目标（过时）";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_TO_SPECIFIC_NUMBER_OF_TARGETS = "对固定数量的随机目标造成伤害或法伤";

        [TranslateMsg("编辑器/伤害分类/节点名称")]
        public const string EDITOR_NODE_NAME_DEAL_DAMAGE_OR_SPELL_DAMAGE_TO_SPECIFIC_NUMBER_OF_TARGETS_OBSOLETE =
            "对固定数量的随机目标造成伤害或法伤（过时）";

        /// <summary>
        /// 'Deal spell damage', a separate node from the damage-or-spell-damage nodes above.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之造成法术伤害")] public const string EDITOR_NODE_NAME_DEAL_SPELL_DAMAGE = "造成法术伤害";

        /// <summary>
        /// The whole label is the single character '+'. Its TranslateMsg note places it in the
        /// damage category.
        /// </summary>
        [TranslateMsg("编辑器/伤害分类/节点名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VALUE_COMPENSATION = "+";

        /// <summary>
        /// 'Damage source' and, next, 'heal source'.
        /// </summary>
        [TranslateMsg("编辑器/伤害分类/节点名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_DAMAGE_SOURCE = "伤害源";

        [TranslateMsg("编辑器/伤害分类/节点名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_HEAL_SOURCE = "治疗源";

        /// <summary>
        /// Labels for the mass damage event and the split damage event.
        /// </summary>
        [TranslateMsg("编辑器-伤害-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MASS_DAMAGE_EVENT = "群体伤害事件";

        [TranslateMsg("编辑器-伤害-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SPLIT_DAMAGE_EVENT = "分配伤害事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_ATTACK_EVENT = "攻击事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_SET_ARMOR_EVENT = "护甲改变事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_SHACKLE_EVENT = "禁锢事件";

        [TranslateMsg("节点参数", "节点参数名称")] private const string EDITOR_PARAM_NAME_REVEAL_EVENT = "揭示事件";

        /// <summary>
        /// 'Whether it is spell damage', a yes/no label.
        /// </summary>
        [TranslateMsg("节点参数", "节点参数名称")] public const string EDITOR_PARAM_NAME_IS_SPELL_DAMAGE = "是否为法术伤害";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_GET_FRIENDLY_SERVANTS = "获取友方仆从";

        /// <summary>
        /// 宣言 ('declaration') and 遗言 ('last words') each have a has-check node and a trigger node.
        /// These match the card-define versions in EffectEditorLibrary_CardDefine.cs.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_HAS_BATTLECRY = "卡牌具有宣言";

        [TranslateMsg("动作图编辑器中动作节点名称之触发卡牌宣言")]
        public const string EDITOR_NODE_TRIGGER_BATTLECRY = "触发卡牌宣言";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_HAS_DEATHRATTLE = "卡牌具有遗言";

        [TranslateMsg("动作图编辑器中动作节点名称之触发卡牌遗言")]
        public const string EDITOR_NODE_TRIGGER_DEATHRATTLE = "触发卡牌遗言";

        /// <summary>
        /// Triggers a spell or skill card's effect. The card-define part has a matching node.
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之触发法术或技能卡牌效果")]
        public const string EDITOR_NODE_TRIGGER_SPELL_CARD_EFFECT = "触发法术或技能卡牌效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CARD_IS_TRAP = "卡牌是否是陷阱";
        
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_GET_CARD_PILE = "获取卡牌所在牌堆";
    }
}
