/*
 * Node labels that act on a card define (卡牌定义): type and keyword checks, property getters,
 * triggers, cloning, joining, and their parameter labels. Several mirror card nodes in
 * EffectEditorLibrary_Card.cs, such as the battlecry, deathrattle, trap and tag-list checks.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        [TranslateMsg("编辑器-动作节点-卡牌定义类型判断")] private const string EDITOR_NODE_NAME_IS_CARD_DEFINE_OF_TYPE =
            "卡牌定义类型判断";

        [TranslateMsg("编辑器-动作节点-卡牌定义关键词判断")] public const string EDITOR_NODE_CARD_DEFINE_HAS_KEYWORDS =
            "卡牌定义关键词判断";

        /// <summary>
        /// 'Define list of target cards' versus 'define of a single card'. Only the first label
        /// ends in 列表 ('list').
        /// </summary>
        [TranslateMsg("动作图编辑器中动作节点名称之获取目标卡牌的定义")] public const string EDITOR_NODE_TARGET_CARD_DEFINE =
            "获取目标卡牌的定义列表";

        [TranslateMsg("动作图编辑器中动作节点名称之获取单张卡牌的定义")] public const string EDITOR_NODE_SPECIFIC_CARD_DEFINE =
            "获取单张卡牌的定义";

        [TranslateMsg("动作图编辑器中动作节点名称之变形为卡牌定义")] public const string EDITOR_NODE_CARD_SET_DEFINE = "变形为卡牌定义";

        /// <summary>
        /// The obsolete getter and its replacement differ only by the （过时） suffix. The next few
        /// constants are getters for cost, attack, life and spell damage.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-获取卡牌定义属性（过时）")]
        public const string EDITOR_NODE_CARD_DEFINE_GET_PROP_OBSOLETE = "获取卡牌定义属性（过时）";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义属性")] public const string EDITOR_NODE_CARD_DEFINE_GET_PROP = "获取卡牌定义属性";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义花费")] public const string EDITOR_NODE_CARD_DEFINE_GET_COST = "获取卡牌定义花费";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义攻击力")] public const string EDITOR_NODE_CARD_DEFINE_GET_ATTACK = "获取卡牌定义攻击力";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义生命值")] public const string EDITOR_NODE_CARD_DEFINE_GET_LIFE = "获取卡牌定义生命值";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义法术伤害")] public const string EDITOR_NODE_CARD_DEFINE_GET_SPELL_DAMAGE =
            "获取卡牌定义法术伤害";

        [TranslateMsg("编辑器-动作节点-获取英雄牌技能")] public const string EDITOR_NODE_CARD_DEFINE_GET_SKILL =
            "获取英雄牌技能";

        [TranslateMsg("编辑器-动作节点-获取卡牌定义对应角色")] public const string EDITOR_NODE_CARD_DEFINE_GET_CHARACTER =
            "获取卡牌定义对应角色";

        /// <summary>
        /// 'Whether collectible', and its result label 可收藏 ('collectible'). TranslateMsg tags that
        /// result label as a parameter type, without 节点参数名称.
        /// </summary>
        [TranslateMsg("编辑器-动作节点-卡牌是否可收藏")] public const string EDITOR_NODE_CARD_DEFINE_COLLECTIBLE = "卡牌是否可收藏";

        [TranslateMsg("编辑器-参数类型-可收藏")] public const string EDITOR_NODE_PARAM_NAME_COLLECTIBLE = "可收藏";

        [TranslateMsg("编辑器-动作节点-触发卡牌定义宣言")] public const string EDITOR_NODE_TRIGGER_CARD_DEFINE_BATTLECRY = "触发卡牌定义宣言";

        [TranslateMsg("编辑器-节点名称")] public const string EDITOR_NODE_CARD_DEFINE_HAS_BATTLECRY = "卡牌定义具有宣言";

        [TranslateMsg("编辑器-动作节点-触发卡牌定义遗言")] public const string EDITOR_NODE_TRIGGER_CARD_DEFINE_DEATHRATTLE = "触发卡牌定义遗言";

        [TranslateMsg("编辑器-节点名称")] public const string EDITOR_NODE_CARD_DEFINE_HAS_DEATHRATTLE = "卡牌定义具有遗言";

        [TranslateMsg("节点名称")] public const string EDITOR_NODE_CARD_DEFINE_IS_TRAP = "卡牌定义是否是陷阱";
        
        [TranslateMsg("节点名称")] public const string EDITOR_NODE_REVEAL_CARD_DEFINE = "展示卡牌定义";

        [TranslateMsg("节点名称")] public const string EDITOR_NODE_CLONE_CARD_DEFINE = "复制卡牌定义";

        /// <summary>
        /// Nodes to set a define property and to join (拼接) defines.
        /// </summary>
        [TranslateMsg("节点名称")] public const string EDITOR_NODE_SET_CARD_DEFINE_PROP = "设置卡牌定义属性";

        [TranslateMsg("节点名称")] public const string EDITOR_NODE_CONJOIN_CARD_DEFINES = "拼接卡牌定义";

        [TranslateMsg("编辑器-动作节点-触发法术或技能卡牌定义效果")] public const string EDITOR_NODE_TRIGGER_SPELL_CARD_DEFINE = "触发法术或技能卡牌定义效果";

        [TranslateMsg("编辑器-节点名称-获取卡牌定义的标签列表")]
        public const string EDITOR_NODE_NAME_GET_CARD_DEFINE_TAG_LIST = "获取卡牌定义的标签列表";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_CARD_DEFINE_TARGETS = "获取卡牌定义的合法使用目标";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_CARD_DEFINE_TYPE = "获取卡牌定义的类型";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_GET_CARD_POOL_OF_CARD_DEFINE = "获取卡牌定义所属卡池";

        /// <summary>
        /// Labels for source card, invisible to self, invisible to opponent, and whether to reset
        /// the card.
        /// </summary>
        [TranslateMsg("编辑器-参数名称-源卡牌", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SOURCE_CARD = "源卡牌";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_INVISIBLE_FOR_SELF = "自己不可见";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_INVISIBLE_FOR_OPPONENT = "对手不可见";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CARD_IS_RESET = "是否重置卡牌";
    }
}
