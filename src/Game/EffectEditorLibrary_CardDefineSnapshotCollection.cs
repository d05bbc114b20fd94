/*
 * Exposes card-definition, card-snapshot and collection operations as action nodes for the effect
 * editor, each one a static method tagged with a numeric ID, a category and a display name. Most
 * methods check their inputs for null first and return a neutral value such as null, false, 0 or
 * an empty array. Otherwise they pass the work to THHGame, THHCard, CardDefineHelper or the
 * snapshot's own accessors, together with the CardEngine for context. Collections are plain object
 * arrays. The filter, foreach and order nodes run a connected sub-graph once per element: they
 * write the element to this node's own "element" output port, run the condition or action, and
 * read the result back. Filter and foreach wrap each pass in a looping flow scope, so a break
 * inside the sub-graph stops the iteration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Libraries;
using TouhouCardEngine;
using UnityEngine;
using Object = UnityEngine.Object;
using TouhouCardEngine.Shared;
using TouhouHeartstone;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// Wraps the definition's cardPoolId in a CardPoolIDProxy so the graph receives a card-pool
        /// reference instead of a raw ID. A null definition yields null rather than a proxy around
        /// a default ID.
        /// </summary>
        [THHActionMethod(103025, "卡牌定义", "获取卡牌定义所属卡池")]
        [return: ActionNodeParam("卡池引用", false, false, false)]
        public static CardPoolIDProxy getCardPoolOfCardDefine([ActionNodeParam("卡牌定义", false, false, false)]CardDefine cardDefine)
        {
            if (cardDefine == null)
                return null;
            return new CardPoolIDProxy(cardDefine.cardPoolId);
        }
        
        /// <summary>
        /// With no definition it returns an already completed task, so a graph awaiting this node
        /// continues without revealing anything. Otherwise the player and both visibility flags go
        /// unchanged to THHGame.revealCardDefine.
        /// </summary>
        [THHActionMethod(203001, "卡牌定义", "展示卡牌定义")]
        public static Task revealCardDefine(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)]CardDefine cardDefine, [ActionNodeParam("玩家", false, false, false)]Player player, [ActionNodeParam("自己不可见", false, false, false)]bool invisibleForSelf, [ActionNodeParam("对手不可见", false, false, false)]bool invisibleForOppo)
        {
            if (cardDefine == null)
                return Task.CompletedTask;
            return THHGame.revealCardDefine(game, cardDefine, player, invisibleForSelf, invisibleForOppo);
        }
        
        /// <summary>
        /// A null definition gives null. Producing the copy is left entirely to
        /// THHGame.cloneCardDefine.
        /// </summary>
        [THHActionMethod(203002, "卡牌定义", "复制卡牌定义")]
        public static CardDefine cloneCardDefine(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)]CardDefine cardDefine)
        {
            if (cardDefine == null)
                return null;
            return THHGame.cloneCardDefine(game, cardDefine);
        }
        
        /// <summary>
        /// Does nothing when either the definition or the property name is null. The value is
        /// written only when CardDefineHelper.isEditable accepts the definition. If it does not,
        /// the method returns silently and the caller gets no sign that nothing was stored.
        /// </summary>
        [THHActionMethod(203003, "卡牌定义", "设置卡牌定义属性")]
        public static void setCardDefineProp(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)]CardDefine cardDefine, [ActionNodeParam("属性名称", false, false, false)]CardDefinePropertyGetterName name, [ActionNodeParam("值", false, false, false)]object value)
        {
            if (cardDefine == null || name == null)
                return;
            if (CardDefineHelper.isEditable(cardDefine))
            {
                cardDefine.setProp(name, value);
            }
        }
        
        /// <summary>
        /// Only a null array is turned into null. Null entries inside the array are passed to
        /// THHGame.conjoinCardDefines as they are.
        /// </summary>
        [THHActionMethod(203004, "卡牌定义", "拼接卡牌定义")]
        public static CardDefine conjoinCardDefines(CardEngine game, [ActionNodeParam("卡牌定义", false, true, false)]CardDefine[] cardDefines)
        {
            if (cardDefines == null)
                return null;
            return THHGame.conjoinCardDefines(game, cardDefines);
        }
        
        /// <summary>
        /// The snapshot accessors below read fields of the snapshot directly and need no game
        /// context. A null snapshot reads as null.
        /// </summary>
        [ObsoletedKeyMethod(104001, "卡牌快照", "获取卡牌快照对应卡牌")]
        [return: ActionNodeParam("卡牌", false, false, false)]
        public static Card getCardOfCardSnapshot([ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return null;
            return card.card;
        }
        
        [ObsoletedKeyMethod(104002, "卡牌快照", "获取卡牌快照卡牌定义")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine getCardDefineOfCardSnapshot([ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return null;
            return card.define;
        }
        
        /// <summary>
        /// The default branch sends every selection other than Spell, Servant, Master and Skill to
        /// isItem. Any other enum value is therefore tested as an item.
        /// </summary>
        [Obsolete]
        [ObsoletedKeyMethod(104003, "卡牌快照", "卡牌快照类型判断")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool IsTypeOfCardSnapshotObsolete([ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card, [ActionNodeParam("卡牌类型", true, false, false)] CardDefineSelect select)
        {
            if (card == null)
            {
                return false;
            }

            switch (select)
            {
                case CardDefineSelect.Spell:
                    return card.isSpell();
                case CardDefineSelect.Servant:
                    return card.isServant();
                case CardDefineSelect.Master:
                    return card.isMaster();
                case CardDefineSelect.Skill:
                    return card.isSkill();
                default:
                    return card.isItem();
            }
        }

        /// <summary>
        /// Compares the snapshot definition's type with the value inside the CardType wrapper. A
        /// null snapshot or a null type gives false.
        /// </summary>
        [ObsoletedKeyMethod(104017, "卡牌快照", "卡牌快照类型判断")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool IsTypeOfCardSnapshot([ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card, [ActionNodeParam("卡牌类型", false, false, false)] CardType type)
        {
            if (card == null || type == null)
            {
                return false;
            }

            return card.define.type == type.value;
        }
        
        /// <summary>
        /// Only the snapshot is checked for null. The keyword is handed to hasKeyword as it is,
        /// with the game supplied for the lookup.
        /// </summary>
        [ObsoletedKeyMethod(104004, "卡牌快照", "卡牌快照关键词判断")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool CardSnapshotHasKeywords(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card, [ActionNodeParam("关键词", false, false, false)] KeywordName select)
        {
            if (card == null)
            {
                return false;
            }

            return card.hasKeyword(game, select);
        }

        /// <summary>
        /// Returns false when either the snapshot or the tag is null, so a missing input counts as
        /// "does not have the tag".
        /// </summary>
        [THHActionMethod(104018, "卡牌快照", "卡牌快照拥有标签")]
        [return: ActionNodeParam("值", false, false, false)]
        public static bool cardSnapshotHasTag(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)]CardSnapshot card, [ActionNodeParam("标签", false, false, false)]CardTagName tag)
        {
            if (card == null || tag == null)
                return false;
            return card.hasTag(game, tag);
        }

        /// <summary>
        /// Returns an empty array instead of null, so a following collection node can take the
        /// result without a null check. The tags come from THHCard.getTags, which uses the game
        /// context.
        /// </summary>
        [THHActionMethod(104019, "卡牌快照", "获取卡牌快照标签列表")]
        [return: ActionNodeParam("标签列表", false, false, false)]
        public static string[] getCardSnapshotTagList(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)]CardSnapshot card)
        {
            if (card == null)
                return Array.Empty<string>();
            return THHCard.getTags(card, game);
        }

        /// <summary>
        /// The null-conditional call gives null for a null snapshot. The fixed false argument is
        /// passed to getProp on every call.
        /// </summary>
        [ObsoletedKeyMethod(104005, "卡牌快照", "获取卡牌快照属性")]
        [return: ActionNodeParam("值", false, false, false)]
        public static object getCardSnapshotProp(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card, [ActionNodeParam("属性名称", false, false, false)] string propName)
        {
            return card?.getProp(game, propName, false);
        }
        
        /// <summary>
        /// This getter and the numeric getters after it share one pattern: a null snapshot reads as
        /// 0, otherwise the snapshot computes the value with the game. Maximum life maps to
        /// getLife, while current life maps to getCurrentLife.
        /// </summary>
        [ObsoletedKeyMethod(104006, "卡牌快照", "获取卡牌快照花费")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardSnapshotCost(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return 0;
            return card.getCost(game);
        }
        
        [ObsoletedKeyMethod(104007, "卡牌快照", "获取卡牌快照攻击力")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardSnapshotAttack(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return 0;
            return card.getAttack(game);
        }
        
        [ObsoletedKeyMethod(104008, "卡牌快照", "获取卡牌快照最大生命值")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardSnapshotMaxLife(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return 0;
            return card.getLife(game);
        }
        
        [ObsoletedKeyMethod(104009, "卡牌快照", "获取卡牌快照当前生命值")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardSnapshotLife(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return 0;
            return card.getCurrentLife(game);
        }
        
        /// <summary>
        /// Owner is a plain field read, so a null snapshot gives a null player through the
        /// null-conditional access.
        /// </summary>
        [ObsoletedKeyMethod(104010, "卡牌快照", "获取卡牌快照拥有者")]
        [return: ActionNodeParam("玩家", false, false, false)]
        public static Player getCardSnapshotOwner([ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            return card?.owner;
        }

        [ObsoletedKeyMethod(104011, "卡牌快照", "获取卡牌快照护甲值")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardSnapshotArmor(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return 0;
            return card.getArmor(game);
        }

        /// <summary>
        /// The charge checks below return false or 0 for a null snapshot, so graph conditions see
        /// "not charged" when the input is missing.
        /// </summary>
        [ObsoletedKeyMethod(104012, "卡牌快照", "卡牌快照是否已蓄力")]
        [return: ActionNodeParam("已蓄力", false, false, false)]
        public static bool isCardSnapshotCharged(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return false;
            return card.isCharged(game);
        }

        [ObsoletedKeyMethod(104013, "卡牌快照", "获取卡牌快照蓄力层数")]
        [return: ActionNodeParam("蓄力层数", false, false, false)]
        public static int getCardSnapshotChargedLevel(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return 0;
            return card.getChargedLevel(game);
        }

        /// <summary>
        /// Battlecry and deathrattle presence are both asked of the snapshot with the game context.
        /// A null snapshot gives false.
        /// </summary>
        [ObsoletedKeyMethod(104014, "卡牌快照", "卡牌快照具有宣言")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool cardSnapshotHasBattlecry(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return false;
            return card.hasBattlecry(game);
        }

        [ObsoletedKeyMethod(104015, "卡牌快照", "卡牌快照具有遗言")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool cardSnapshotHasDeathrattle(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot card)
        {
            if (card == null)
                return false;
            return card.hasDeathRattle(game);
        }

        /// <summary>
        /// Registered as an active THHActionMethod under the card category even though it takes a
        /// snapshot. A null snapshot is reported as not a trap.
        /// </summary>
        [THHActionMethod(104016, "卡牌", "卡牌快照是否是陷阱")]
        [return: ActionNodeParam("值", false, false, false)]
        public static bool cardSnapshotIsTrap(CardEngine game, [ActionNodeParam("卡牌快照", false, false, false)] CardSnapshot cardSnapshot)
        {
            if (cardSnapshot == null)
                return false;
            return cardSnapshot.isTrap(game);
        }

        /// <summary>
        /// Returns the very array passed in, not a copy, so later in-place changes to either would
        /// be shared. Only a null input becomes a new empty object array.
        /// </summary>
        [ObsoletedKeyMethod(111001, "集合运算", "创建集合")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array createArray([ActionNodeParam("元素", false, true, false)]object[] elements)
        {
            if (elements == null)
                return Array.Empty<object>();
            return elements;
        }
        
        /// <summary>
        /// Builds a new array sized for both inputs. For example, an array of 2 plus 3 elements
        /// gives length 5, with the array at indexes 0–1 and the elements at 2–4. A null array
        /// counts as empty.
        /// </summary>
        [ObsoletedKeyMethod(111002, "集合运算", "向集合添加元素")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array addElementToArray([ActionNodeParam("集合", false, false, false)]object[] array, [ActionNodeParam("元素", false, true, false)]object[] elements)
        {
            if (array == null)
                array = Array.Empty<object>();
            object[] finalArray = new object[array.Length + (elements == null ? 0 : elements.Length)];
            Array.Copy(array, 0, finalArray, 0, array.Length);
            // When elements is null the result is just a copy of array, returned before the second
            // Array.Copy would dereference null.
            if (elements == null)
                return finalArray;
            Array.Copy(elements, 0, finalArray, array.Length, elements.Length);
            return finalArray;
        }
        
        /// <summary>
        /// Filter node. Each item gets a fresh flow scope marked as looping, is written to the
        /// element port, and then the condition sub-graph is awaited. The scope is exited before
        /// the result is used. Because the item is added before the break state is checked, an item
        /// whose pass triggered a break is still included when its condition was true.
        /// </summary>
        [Obsolete]
        [THHActionMethod(111003, "集合运算", "筛选（过时）", "筛选")]
        [return: ActionNodeParam("匹配的集合", false, false, false)]
        public static async Task<object[]> where(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("集合", false, false, false)] object[] array, [ActionNodeParam("条件", false, false, false)] ControlInput condition, [ActionNodeParam("元素", false, false, true)] object element)
        {
            // A null array yields an empty array. A missing condition returns the input array
            // itself, so every element passes.
            if (array == null)
                return Array.Empty<object>();
            if(condition == null)
                return array;
            ValueOutput elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            // The result is read from the first value output of the condition's node. The (bool)
            // cast below therefore needs that port to hold a boolean after each run.
            ValueOutput resultPort = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
            List<object> list = new List<object>();
            foreach (var item in array)
            {
                FlowScope scope = flow.EnterScope();
                setScopeLooping(scope);
                flow.setValue(elementPort, item);
                await game.runActions(flow, condition);
                // The loop state is read from the scope before ExitScope, while this pass's scope
                // is still current.
                int state = getScopeLoopState(scope);
                bool value = (bool)flow.getValue(resultPort);
                flow.ExitScope();
                if(value)
                    list.Add(item);
                if (state == SCOPE_LOOP_STATE_BROKEN)
                    break;
            }
            return list.ToArray();
        }
        
        [ObsoletedKeyMethod(111004, "集合运算", "获取元素数量")]
        [return: ActionNodeParam("数量", false, false, false)]
        public static int getCount([ActionNodeParam("集合", false, false, false)] object[] collection)
        {
            if (collection == null)
                return 0;
            return collection.Length;
        }
        
        [ObsoletedKeyMethod(111005, "集合运算", "包含")]
        [return: ActionNodeParam("是否包含元素", false, false, false)]
        public static bool contains([ActionNodeParam("集合", false, false, false)] object[] collection, [ActionNodeParam("元素", false, false, false)] object element)
        {
            if (collection == null)
                return false;
            return collection.Contains(element, GraphTypeHelper.graphEqualityComparer);
        }
        
        /// <summary>
        /// Older sort node. The key selector writes each element to the element port and blocks on
        /// the condition sub-graph with Wait(). It then reads the first value output of the
        /// condition's node as the sort key. No flow scope is entered here, unlike filter and
        /// foreach. Keys are compared with the default comparer, so they must be mutually
        /// comparable.
        /// </summary>
        [Obsolete]
        [THHActionMethod(111006, "集合运算", "排序（过时）", "排序")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array orderBy(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("降序", false, false, false)]bool descending, [ActionNodeParam("集合", false, false, false)] object[] array, [ActionNodeParam("排序依据", false, false, false)] ControlInput condition, [ActionNodeParam("元素", false, false, true)] object element)
        {
            if (array == null)
                return Array.Empty<object>();
            if(condition == null)
                return array;
            ValueOutput elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            ValueOutput resultPort = condition?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
            var keySelector = new Func<object, object>(key =>
            {
                flow.setValue(elementPort, key);
                game.runActions(flow, condition).Wait();
                return flow.getValue(resultPort); 
            });
            // Sorts ascending unless descending is set. LINQ OrderBy is stable, so elements with
            // equal keys keep their input order, for example [b:1, a:1] stays [b, a].
            if (!descending)
                return array.OrderBy(keySelector).ToArray();
            return array.OrderByDescending(keySelector).ToArray();
        }
        
        /// <summary>
        /// Newer sort node. The key comes from a NodeValueRef, which is evaluated after the element
        /// is written and blocked on through .Result. The key therefore reflects the element
        /// currently set on the port.
        /// </summary>
        [ObsoletedKeyMethod(111013, "集合运算", "排序")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array orderBy(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("降序", false, false, false)]bool descending, [ActionNodeParam("集合", false, false, false)] object[] array, [ActionNodeParam("排序依据", false, false, false)] NodeValueRef<object> condition, [ActionNodeParam("元素", false, false, true)] object element)
        {
            if (array == null)
                return Array.Empty<object>();
            // Without a reference or its output port there is no key to sort by, so the input
            // array is returned unchanged.
            if(condition == null || condition.outputPort == null)
                return array;
            ValueOutput elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            var keySelector = new Func<object, object>(key =>
            {
                flow.setValue(elementPort, key);
                return condition.getValue(flow).Result;
            });
            if (!descending)
                return array.OrderBy(keySelector).ToArray();
            return array.OrderByDescending(keySelector).ToArray();
        }
        
        /// <summary>
        /// Returns null instead of throwing for a null array or an index outside 0..Length-1. For
        /// example, index 3 on a 3-element array gives null.
        /// </summary>
        [ObsoletedKeyMethod(111007, "集合运算", "获取第X个元素")]
        [return: ActionNodeParam("元素", false, false, false)]
        public static object getElementByIndex([ActionNodeParam("集合", false, false, false)] object[] array, [ActionNodeParam("元素位置", false, false, false)] int index)
        {
            if (array != null && index >= 0 && index < array.Length)
            {
                return array[index];
            }
            return null;
        }
        
        /// <summary>
        /// Runs the action sub-graph once per element, using the same per-element looping scope as
        /// the filter node. The break state is tested after the scope is exited, so the pass that
        /// set it still completes.
        /// </summary>
        [ObsoletedKeyMethod(211001, "集合运算", "遍历")]
        public static async Task foreachAction(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("集合", false, false, false)] object[] array, [ActionNodeParam("动作", false, false, false)] ControlInput action, [ActionNodeParam("元素", false, false, true)] object element)
        {
            if (array == null)
                return;
            if(action == null)
                return;
            ValueOutput elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            foreach (var item in array)
            {
                FlowScope scope = flow.EnterScope();
                setScopeLooping(scope);
                flow.setValue(elementPort, item);
                await game.runActions(flow, action);
                int state = getScopeLoopState(scope);
                flow.ExitScope();
                if (state == SCOPE_LOOP_STATE_BROKEN)
                    break;
            }
        }
        
        /// <summary>
        /// Null or empty collections give null.
        /// </summary>
        [ObsoletedKeyMethod(111008, "集合运算", "获取集合中的随机元素")]
        [return: ActionNodeParam("元素", false, false, false)]
        public static object getRandomElement(CardEngine game, [ActionNodeParam("集合", false, false, false)] object[] collection)
        {
            if (collection == null || collection.Length == 0)
            {
                return null;
            }

            // A single element is returned directly, without calling game.randomInt.
            if (collection.Length == 1)
            {
                return collection[0];
            }
            // The index is drawn from game.randomInt with the bounds 0 and Length-1.
            int index = game.randomInt(0, collection.Length - 1);
            return collection[index];
        }
        
        /// <summary>
        /// A null input gives null here, whereas createArray turns null into an empty array.
        /// Otherwise a reversed copy is returned.
        /// </summary>
        [ObsoletedKeyMethod(111009, "集合运算", "反转集合")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static object[] reverseCollection([ActionNodeParam("集合", false, false, false)]object[] array)
        {
            if (array == null)
                return null;
            return array.Reverse().ToArray();
        }
        
        /// <summary>
        /// Removes repeated elements with the graph equality comparer, keeping the first occurrence
        /// of each in its original order. A null input stays null.
        /// </summary>
        [ObsoletedKeyMethod(111010, "集合运算", "集合去重")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array distinct([ActionNodeParam("集合", false, false, false)]object[] array)
        {
            if (array == null)
                return null;
            return array.Distinct(GraphTypeHelper.graphEqualityComparer).ToArray();
        }
        
        /// <summary>
        /// LINQ Except uses set semantics, so duplicates within the first array are also collapsed.
        /// For example, [1,1,2] minus [2] gives [1]. A null excepted array returns the input array
        /// itself.
        /// </summary>
        [ObsoletedKeyMethod(111011, "集合运算", "集合相减", "Except")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array except([ActionNodeParam("集合", false, false, false)]object[] array, [ActionNodeParam("减去的集合", false, false, false)]object[] excepted)
        {
            if (array == null)
                return null;
            if (excepted == null)
                return array;
            return array.Except(excepted, GraphTypeHelper.graphEqualityComparer).ToArray();
        }

        /// <summary>
        /// Only elements that are boxed ints are counted; anything else is skipped. For example,
        /// [1, "a", 2L, 3] sums to 4, because 2L is a long. Enumerable.Sum over int is checked
        /// arithmetic and throws on overflow.
        /// </summary>
        [THHActionMethod(111014, "集合运算", "求和")]
        [return: ActionNodeParam("和", false, false, false)]
        public static int sum([ActionNodeParam("集合", false, false, false)]object[] array)
        {
            if (array == null)
                return 0;
            var intCollection = array.OfType<int>();
            // The empty check matters most for min and max, where LINQ Min and Max throw on an
            // empty sequence. Here an array with no ints returns 0.
            if (intCollection.Count() <= 0)
                return 0;
            return intCollection.Sum();
        }

        [THHActionMethod(111015, "集合运算", "获取最小值")]
        [return: ActionNodeParam("最小值", false, false, false)]
        public static int min([ActionNodeParam("集合", false, false, false)]object[] array)
        {
            if (array == null)
                return 0;
            // Same int filter as sum. For example, [5, "x", 2] gives 2, and an array with no ints
            // gives 0 rather than an exception.
            var intCollection = array.OfType<int>();
            if (intCollection.Count() <= 0)
                return 0;
            return intCollection.Min();
        }

        [THHActionMethod(111016, "集合运算", "获取最大值")]
        [return: ActionNodeParam("最大值", false, false, false)]
        public static int max([ActionNodeParam("集合", false, false, false)]object[] array)
        {
            if (array == null)
                return 0;
            var intCollection = array.OfType<int>();
            if (intCollection.Count() <= 0)
                return 0;
            return intCollection.Max();
        }

        /// <summary>
        /// Average is computed as a double and then truncated toward zero by the int cast. For
        /// example, [1,2] gives 1.5, which becomes 1, and [-1,-2] gives -1.5, which becomes -1.
        /// </summary>
        [THHActionMethod(111017, "集合运算", "获取平均值")]
        [return: ActionNodeParam("平均值", false, false, false)]
        public static int average([ActionNodeParam("集合", false, false, false)]object[] array)
        {
            if (array == null)
                return 0;
            var intCollection = array.OfType<int>();
            if (intCollection.Count() <= 0)
                return 0;
            return (int)intCollection.Average();
        }

        /// <summary>
        /// When exactly one side is null, the other array instance is returned as it is. Both null
        /// gives an empty array. Otherwise duplicates are kept, so [1] plus [1] is [1,1].
        /// </summary>
        [THHActionMethod(111018, "集合运算", "集合相加")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array concat([ActionNodeParam("集合", false, false, false)]object[] first, [ActionNodeParam("相加的集合", false, false, false)]object[] second)
        {
            if (first == null || second == null)
                return first ?? second ?? Array.Empty<object>();
            return first.Concat(second).ToArray();
        }

        /// <summary>
        /// Duplicates across and within both arrays are removed with the graph equality comparer,
        /// in order of first appearance. When one side is null, though, the other array is returned
        /// unchanged with its duplicates intact.
        /// </summary>
        [THHActionMethod(111019, "集合运算", "获取并集")]
        [return: ActionNodeParam("集合", false, false, false)]
        public static Array union([ActionNodeParam("集合A", false, false, false)]object[] first, [ActionNodeParam("集合B", false, false, false)]object[] second)
        {
            if (first == null || second == null)
                return first ?? second ?? Array.Empty<object>();
            return first.Union(second, GraphTypeHelper.graphEqualityComparer).ToArray();
        }
    }
}
