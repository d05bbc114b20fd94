/*
 * Holds display-name constants for the card-snapshot nodes of the effect editor, each marked with
 * TranslateMsg and a context string. There is no logic here: the partial class EffectEditorLibrary
 * only gains these string literals. Because they are const, their values are copied into any code
 * that uses them, so a changed name takes effect there only after that code is rebuilt.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// Gets the card behind a snapshot, or the snapshot's definition.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_SNAPSHOT_CARD = "获取卡牌快照对应卡牌";

        /// <summary>
        /// This is the definition counterpart of the constant above it, for the snapshot's
        /// definition rather than its card.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_SNAPSHOT_CARD_DEFINE = "获取卡牌快照卡牌定义";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_IS_CARD_SNAPSHOT_TYPE = "卡牌快照类型判断";

        /// <summary>
        /// Snapshot readers that mirror the live-card nodes.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_KEYWORDS = "卡牌快照关键词判断";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_PROPERTY = "获取卡牌快照属性";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_COST = "获取卡牌快照花费";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_ATTACK = "获取卡牌快照攻击力";

        /// <summary>
        /// Snapshots keep both max life and current life.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_MAX_LIFE = "获取卡牌快照最大生命值";

        /// <summary>
        /// This reads current life, while the constant above it reads max life.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_CURRENT_LIFE = "获取卡牌快照当前生命值";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_OWNER = "获取卡牌快照拥有者";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_GET_ARMOR = "获取卡牌快照护甲值";

        /// <summary>
        /// Snapshot battlecry, deathrattle and trap checks.
        /// </summary>
        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_BATTLECRY = "卡牌快照具有宣言";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_DEATHRATTLE = "卡牌快照具有遗言";

        [TranslateMsg("节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_IS_TRAP = "卡牌快照是否是陷阱";

        /// <summary>
        /// Snapshot tag nodes.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_CARD_SNAPSHOT_TAG_LIST = "获取卡牌快照标签列表";

        /// <summary>
        /// This tests for one tag, while the constant above it yields the whole tag list. Both use
        /// the context "编辑器-节点名称" instead of "节点名称".
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CARD_SNAPSHOT_HAS_TAG = "卡牌快照拥有标签";

        /// <summary>
        /// Snapshot charge nodes.
        /// </summary>
        [TranslateMsg("编辑器/卡牌快照-节点名称")]
        public const string EDITOR_NODE_CARD_SNAPSHOT_IS_CHARGED = "卡牌快照是否已蓄力";

        /// <summary>
        /// These two constants lack the NAME_ segment, so a search for EDITOR_NODE_NAME_ misses
        /// them.
        /// </summary>
        [TranslateMsg("编辑器/卡牌快照-节点名称")]
        public const string EDITOR_NODE_CARD_SNAPSHOT_GET_CHARGED_LEVEL = "获取卡牌快照蓄力层数";
    }
}
