/*
 * Labels for collection nodes in the action-graph editor, with their parameter labels. The nodes
 * cover membership, ordering, indexing, random picks, aggregates such as sum and average, set
 * operations, condition tests, take and skip, merging and type casting. Every constant here is
 * public.
 */
using MukioI18n;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CONTAINS = "包含";

        /// <summary>
        /// Sort node. Its options are the 降序 ('descending') flag and the 排序依据 ('sort key') label
        /// below.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_ORDER_BY = "排序";

        /// <summary>
        /// 'Get the Xth element'. A position label, 元素位置 ('element position'), is declared below.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_ELEMENT_BY_INDEX = "获取第X个元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_GET_RANDOM_ELEMENT = "获取集合中的随机元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_REVERSE_COLLECTION = "反转集合";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_DISTINCT_COLLECTION = "集合去重";

        [TranslateMsg("编辑器_动作节点_遍历")]
        public const string EDITOR_NODE_NAME_FOREACH = "遍历";

        [TranslateMsg("编辑器_参数名称_降序", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_DESCENDING = "降序"; 

        [TranslateMsg("编辑器_参数名称_排序依据", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ORDER_KEY = "排序依据"; 
        
        /// <summary>
        /// 'Whether it contains the element'. Its TranslateMsg note ties it to the contains node.
        /// </summary>
        [TranslateMsg("编辑器-包含节点-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CONTAINS_ELEMENT = "是否包含元素"; 

        /// <summary>
        /// Labels for the matched collection and the mismatched collection.
        /// </summary>
        [TranslateMsg("动作图编辑器中参数节点名称之匹配的集合", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ARRAY_MATCHED = "匹配的集合";

        [TranslateMsg("动作图编辑器中参数节点名称之集合", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_ARRAY_MISMATCHED = "不匹配的集合";

        [TranslateMsg("编辑器_参数名称_元素位置", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_INDEX = "元素位置";
        
        /// <summary>
        /// 'The collection subtracted'.
        /// </summary>
        [TranslateMsg("编辑器-集合相减-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_EXCEPTED_COLLECTION = "减去的集合";

        /// <summary>
        /// Aggregate nodes for sum, min, max and average. They are followed by the labels 和
        /// ('sum'), 最小值, 最大值 and 平均值, and by 参与求和的值 ('values taking part in the sum').
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SUM = "求和";
        
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_MIN = "获取最小值";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_MAX = "获取最大值";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_AVERAGE = "获取平均值";

        [TranslateMsg("编辑器-求和-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SUM = "和";

        [TranslateMsg("编辑器-求和-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_VALUE_TO_BE_SUMMED = "参与求和的值";

        [TranslateMsg("编辑器-获取最小值-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MIN_VALUE = "最小值";

        [TranslateMsg("编辑器-获取最大值-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MAX_VALUE = "最大值";

        [TranslateMsg("编辑器-获取最大值-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_AVERAGE = "平均值";
        
        /// <summary>
        /// Concat, union, intersect and subset-test labels. 集合A, 集合B, 子集 and 是否是子集 ('is subset')
        /// are the parameter labels that go with them.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_CONCAT = "集合相加";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_UNION = "获取并集";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_INTERSECT = "获取交集";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_IS_SUBSET = "是否是某集合的子集";

        [TranslateMsg("编辑器-集合相加-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_CONCATING_COLLECTION = "相加的集合";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_COLLECTION_A = "集合A";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_COLLECTION_B = "集合B";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SUBSET = "子集";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IS_SUBSET = "是否是子集";

        /// <summary>
        /// 'Do all elements meet the condition' and 'does any element meet it'.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")] public const string EDITOR_NODE_NAME_ALL = "是否所有元素都满足条件";

        [TranslateMsg("编辑器-节点名称")] public const string EDITOR_NODE_NAME_ANY = "是否有任意元素满足条件";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_FIRST = "获取第一个元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_LAST = "获取最后一个元素";
        
        /// <summary>
        /// Take and skip by count use X, which matches the 数量X ('count X') label. Going by their
        /// labels, take-while and skip-while stop or start at the first element where the condition
        /// fails.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_TAKE = "获取集合内前X个元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SKIP = "获取集合内前X个元素之外的元素";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_TAKE_WHILE = "获取集合内元素直到条件不成立";

        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SKIP_WHILE = "条件不成立后获取剩余元素";

        /// <summary>
        /// 'Random X elements', which again matches 数量X.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_RANDOM_TAKE = "获取集合内的随机X个元素";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_COUNT_X = "数量X";

        /// <summary>
        /// 'Get one property of every element'. 选择的属性 ('selected property') is declared further
        /// down.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")]
        public const string EDITOR_NODE_NAME_SELECT = "获取集合内所有元素的某项属性";

        [TranslateMsg("编辑器-节点名称")] 
        public const string EDITOR_NODE_NAME_RANDOMIZE = "打乱集合内元素顺序";
        
        /// <summary>
        /// 'Whether contents are equal', which goes with the 忽略顺序 ('ignore order') label.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")] 
        public const string EDITOR_NODE_NAME_CONTENT_EQUALS = "集合内容是否相同";

        [TranslateMsg("编辑器-节点名称")] 
        public const string EDITOR_NODE_NAME_GET_INDEX_OF_ELEMENT = "获取元素在集合中的位置";

        /// <summary>
        /// Nodes to merge several collections and to cast the collection type. Their labels 多个集合,
        /// 合并的集合, 特定类型的集合 and 类型 are the last four constants.
        /// </summary>
        [TranslateMsg("编辑器-节点名称")] 
        public const string EDITOR_NODE_NAME_MERGE = "合并多个集合";

        [TranslateMsg("编辑器-节点名称")] 
        public const string EDITOR_NODE_NAME_CAST_COLLECTION_TYPE = "转换集合类型";

        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SELECTOR = "选择的属性"; 
        
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_IGNORE_ORDER = "忽略顺序"; 
        
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MANY_COLLECTIONS = "多个集合"; 
        
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_MERGED_COLLECTION = "合并的集合"; 
        
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_SPECIFIC_TYPE_COLLECTION = "特定类型的集合"; 
        
        [TranslateMsg("编辑器-参数名称", "节点参数名称")]
        public const string EDITOR_PARAM_NAME_TYPE = "类型"; 
    }
}
