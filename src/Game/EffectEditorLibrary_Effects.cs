/*
 * Labels for nodes and parameters that work on effects. They cover the current effect, tags,
 * properties, the effects of a card, buff or card define, type checks, valid targets, the owning
 * define, and triggering an effect. All are public.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT = "效果";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_COLLECTION = "效果集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_TAG = "效果标签";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_TYPE = "效果类型";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_BELONGS_TO_CARD_DEFINE = "属于卡牌定义";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_THIS_EFFECT = "该效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_EFFECT_HAS_TAG = "效果具有标签";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_EFFECT_PROPERTY = "获取效果属性";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_CARD_EFFECTS = "获取卡牌的所有效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_BUFF_EFFECTS = "获取增益的所有效果";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ALL_CARD_DEFINE_EFFECTS = "获取卡牌定义的所有效果";

        /// <summary>
        /// 'Effect type check' and, below, 'event effect type check' are separate nodes.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CHECK_EFFECT_TYPE = "效果类型判断";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_GET_EFFECT_TARGETS = "获取效果的合法使用目标";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_GET_EFFECT_CARD_DEFINE_OR_BUFF_DEFINE =
            "获取效果所属卡牌定义或增益定义";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_CHECK_EVENT_EFFECT_TYPE = "事件效果类型判断";

        /// <summary>
        /// 'Trigger effect', with its 'trigger effect event' label and an 'ignore trigger
        /// condition' option.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_TRIGGER_EFFECT = "发动效果";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EFFECT_TRIGGER_EVENT = "发动效果事件";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IGNORE_TRIGGER_CONDITION = "忽略触发条件";
    }
}
