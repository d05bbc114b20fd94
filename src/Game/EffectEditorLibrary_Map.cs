/*
 * Labels for map (映射) nodes: create, set, remove, check, read a value, and list the keys or
 * values, with key-value-pair, map and key parameter labels.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CREATE_MAP = "创建映射集合";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SET_MAP = "设置映射";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_REMOVE_MAP = "移除映射";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_HAS_MAP = "是否存在映射";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_MAP_VALUE = "获取映射值";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_MAP_KEYS = "获取映射的所有键";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_MAP_VALUES = "获取映射的所有值";

        /// <summary>
        /// 键值对 ('key-value pairs'), alongside 映射集合 ('map') and 键 ('key').
        /// </summary>
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_KEY_VALUE_PAIRS = "键值对";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MAP = "映射集合";
        
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_KEY = "键";
    }
}
