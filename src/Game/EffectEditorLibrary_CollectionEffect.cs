/*
 * Static action-node functions for a visual effect editor: operations on object arrays (set tests,
 * per-element conditions, slicing, random picks, projection, merging, casting), effect inspection
 * and triggering, and event-record queries. The per-element nodes share one pattern: for each
 * element they enter a flow scope, write the element to the node's own "element" output port,
 * evaluate the connected condition or selector subgraph through the flow, and exit the scope, so
 * the subgraph reads one element at a time. Most nodes turn null inputs into an empty array, false
 * or null instead of throwing. The event-record nodes walk the engine's trigger history backwards,
 * counting turn-start events to find turn boundaries.
 */
using UnityEngine;
using System.Collections;
using TouhouCardEngine;
using TouhouCardEngine.Histories;
using TouhouHeartstone;
using System.Linq;
using System;
using System.Threading.Tasks;
using BJSYGameCore;
using System.Collections.Generic;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        [THHActionMethod(111020, "集合运算", "获取交集")]
        [return: ActionNodeParam("集合")]
        public static Array intersect([ActionNodeParam("集合A")] object[] first, [ActionNodeParam("集合B")] object[] second)
        {
            // A null input acts as no filter: the other array is returned as is, or an empty array
            // when both are null. For example, a null first with [a, b] as second gives [a, b],
            // not an empty intersection.
            if (first == null || second == null)
                return first ?? second ?? Array.Empty<object>();
            // LINQ Intersect yields the distinct elements of first that also occur in second, in
            // first's order, with equality decided by the graph comparer.
            return first.Intersect(second, GraphTypeHelper.graphEqualityComparer).ToArray();
        }

        /// <summary>
        /// 检查一个集合是否是另一个集合的子集。
        /// </summary>
        /// <param name="set">父集</param>
        /// <param name="subset">子集</param>
        /// <returns>是否是子集</returns>
        [THHActionMethod(111021, "集合运算", "是否是某集合的子集")]
        [return: ActionNodeParam("是否是子集")]
        public static bool isSubset([ActionNodeParam("集合")] object[] set, [ActionNodeParam("子集")] object[] subset)
        {
            // A null subset counts as the empty set, which is a subset of anything, including a
            // null parent.
            if (subset == null)
                return true;
            // Reached only with a non-null subset, which a missing parent set cannot contain.
            if (set == null)
                return false;
            return set.isSubset(subset);
        }

        /// <summary>
        /// 检查集合中的所有元素是否都满足了某个条件。
        /// </summary>
        [THHActionMethod(111022, "集合运算", "是否所有元素都满足条件")]
        [return: ActionNodeParam("真值")]
        public static bool all(
            Flow flow, ActionNode node, [ActionNodeParam("集合")] object[] array,
            [ActionNodeParam("条件")] NodeValueRef<bool> condition, [ActionNodeParam("元素", false, false, true)] object element)
        {
            // A null array or an unconnected condition yields false. A non-null empty array still
            // yields true, because All holds vacuously.
            if (array == null || condition?.outputPort == null)
                return false;
            // The condition subgraph reads the current element through this output port of the
            // same node.
            var elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            // All stops at the first element whose condition is false, so later elements are never
            // evaluated.
            return array.All(obj =>
                         {
                             // Each evaluation is bracketed by its own scope, with the element set
                             // inside it before the condition is read.
                             flow.EnterScope();
                             flow.setValue(elementPort, obj);
                             // Result blocks synchronously until the condition value is computed.
                             var result = condition.getValue(flow).Result;
                             flow.ExitScope();
                             return result;
                         });
        }

        /// <summary>
        /// 检查集合中的是否有任意元素满足了某个条件。
        /// </summary>
        [THHActionMethod(111023, "集合运算", "是否有任意元素满足条件")]
        [return: ActionNodeParam("真值")]
        public static bool any(
            Flow flow, ActionNode node, [ActionNodeParam("集合")] object[] array,
            [ActionNodeParam("条件")] NodeValueRef<bool> condition, [ActionNodeParam("元素", false, false, true)] object element)
        {
            // A null array, an empty array or an unconnected condition all yield false.
            if (array == null || condition?.outputPort == null)
                return false;
            var elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            // Any stops at the first element whose condition is true.
            return array.Any(obj =>
                         {
                             flow.EnterScope();
                             flow.setValue(elementPort, obj);
                             var result = condition.getValue(flow).Result;
                             flow.ExitScope();
                             return result;
                         });
        }

        [THHActionMethod(111024, "集合运算", "获取第一个元素")]
        [return: ActionNodeParam("元素")]
        public static object first([ActionNodeParam("集合")] object[] array)
        {
            // Because FirstOrDefault also returns null for an empty array, a null result cannot
            // tell an empty collection from a null first element.
            if (array == null)
                return null;
            return array.FirstOrDefault();
        }

        [THHActionMethod(111025, "集合运算", "获取最后一个元素")]
        [return: ActionNodeParam("元素")]
        public static object last([ActionNodeParam("集合")] object[] array)
        {
            // As with first, null is returned both for a null array and for an empty one.
            if (array == null)
                return null;
            return array.LastOrDefault();
        }

        [THHActionMethod(111026, "集合运算", "获取集合内前X个元素")]
        [return: ActionNodeParam("集合")]
        public static Array take([ActionNodeParam("集合")] object[] array, [ActionNodeParam("数量X")] int count)
        {
            // Take returns an empty array for a count of zero or less and the whole array when
            // count exceeds the length. For example, [a, b, c] with count 5 gives [a, b, c].
            if (array == null)
                return Array.Empty<object>();
            return array.Take(count).ToArray();
        }

        [THHActionMethod(111027, "集合运算", "获取集合内前X个元素之外的元素")]
        [return: ActionNodeParam("集合")]
        public static Array skip([ActionNodeParam("集合")] object[] array, [ActionNodeParam("数量X")] int count)
        {
            // Skip is the complement of take: a count of zero or less keeps every element, and a
            // count at or beyond the length gives an empty array.
            if (array == null)
                return Array.Empty<object>();
            return array.Skip(count).ToArray();
        }

        [THHActionMethod(111029, "集合运算", "获取集合内元素直到条件不成立")]
        [return: ActionNodeParam("集合")]
        public static Array takeWhile(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("集合")] object[] array,
            [ActionNodeParam("条件")] NodeValueRef<bool> condition, [ActionNodeParam("元素", false, false, true)] object element)
        {
            // The result is the leading run of elements for which the condition holds. For
            // example, [1, 2, 5, 1] with the condition "less than 3" gives [1, 2], and the
            // trailing 1 is excluded.
            if (array == null)
                return Array.Empty<object>();
            // Without a connected condition, the same input array reference is returned rather
            // than a new array.
            if (condition?.outputPort == null)
                return array;
            var elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            return array.TakeWhile(obj =>
                         {
                             flow.EnterScope();
                             flow.setValue(elementPort, obj);
                             var result = condition.getValue(flow).Result;
                             flow.ExitScope();
                             return result;
                         }).ToArray();
        }

        /// <summary>
        /// The result starts at the first element whose condition fails and keeps everything after
        /// it. For example, [1, 2, 5, 1] with "less than 3" gives [5, 1].
        /// </summary>
        [THHActionMethod(111030, "集合运算", "条件不成立后获取剩余元素")]
        [return: ActionNodeParam("集合")]
        public static Array skipWhile(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("集合")] object[] array,
            [ActionNodeParam("条件")] NodeValueRef<bool> condition, [ActionNodeParam("元素", false, false, true)] object element)
        {
            if (array == null)
                return Array.Empty<object>();
            // As in takeWhile, an unconnected condition returns the input array reference
            // unchanged.
            if (condition?.outputPort == null)
                return array;
            var elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            return array.SkipWhile(obj =>
                         {
                             flow.EnterScope();
                             flow.setValue(elementPort, obj);
                             var result = condition.getValue(flow).Result;
                             flow.ExitScope();
                             return result;
                         }).ToArray();
        }

        [THHActionMethod(111028, "集合运算", "获取集合内的随机X个元素")]
        [return: ActionNodeParam("集合")]
        public static Array randomTake(CardEngine game, [ActionNodeParam("集合")] object[] array, [ActionNodeParam("数量X")] int count)
        {
            if (array == null)
                return Array.Empty<object>();
            // Selection is delegated to the randomTake extension, which receives the engine along
            // with the count.
            return array.randomTake(game, count).ToArray();
        }

        [THHActionMethod(111031, "集合运算", "获取集合内所有元素的某项属性")]
        [return: ActionNodeParam("集合")]
        public static Array select(Flow flow, ActionNode node, [ActionNodeParam("集合")] object[] array, [ActionNodeParam("选择的属性")] NodeValueRef<object> selector, [ActionNodeParam("元素", false, false, true)] object element)
        {
            // A null array or an unconnected selector gives an empty array.
            if (array == null || selector?.outputPort == null)
                return Array.Empty<object>();
            var elementPort = node.getOutputPort<ValueOutput>(nameof(element));
            // The output holds one selector value per input element, in input order, so its length
            // always matches the input.
            return array.Select(obj =>
            {
                flow.EnterScope();
                flow.setValue(elementPort, obj);
                var result = selector.getValue(flow).Result;
                flow.ExitScope();
                return result;
            }).ToArray();
        }

        [THHActionMethod(111032, "集合运算", "打乱集合内元素顺序")]
        [return: ActionNodeParam("集合")]
        public static Array randomize(CardEngine game, [ActionNodeParam("集合")] object[] array)
        {
            if (array == null)
                return Array.Empty<object>();
            // Reordering is delegated to the shuffle extension, which receives the engine; the
            // result is a new array.
            return array.shuffle(game).ToArray();
        }

        [THHActionMethod(111033, "集合运算", "集合内容是否相同")]
        [return: ActionNodeParam("真值")]
        public static bool contentEquals(CardEngine game, [ActionNodeParam("忽略顺序")] bool ignoreOrder, [ActionNodeParam("集合A")] object[] arrayA, [ActionNodeParam("集合B")] object[] arrayB)
        {
            // Two null arrays count as equal, while one null and one non-null array count as
            // different.
            if (arrayA == null && arrayB == null)
                return true;
            if (arrayA == null || arrayB == null)
                return false;
            // When order matters, SequenceEqual compares positions pairwise using the elements'
            // default equality.
            if (!ignoreOrder)
                return arrayA.SequenceEqual(arrayB);
            // Equal counts are checked first, then membership through isSubset, then that each
            // element occurs as often in both. For example, [a, b] and [b, a] pass, while [a] and
            // [a, b] fail on count and [a, a, b] and [a, b, b] on occurrences.
            return arrayA.Count() == arrayB.Count() && arrayA.isSubset(arrayB)
                && arrayA.All(e => arrayA.Count(x => GraphTypeHelper.graphEqualityComparer.Equals(x, e)) == arrayB.Count(x => GraphTypeHelper.graphEqualityComparer.Equals(x, e)));
        }

        [THHActionMethod(111034, "集合运算", "获取元素在集合中的位置")]
        [return: ActionNodeParam("元素位置")]
        public static int indexOf(Flow flow, ActionNode node, [ActionNodeParam("集合")] Array array, [ActionNodeParam("元素", false, false)] object element)
        {
            // A null element yields -1 even if the array contains null entries.
            if (array == null || element == null)
                return -1;
            // Array.IndexOf uses default equality and returns -1 when no element matches.
            return Array.IndexOf(array, element);
        }

        [THHActionMethod(111035, "集合运算", "合并多个集合")]
        [return: ActionNodeParam("合并的集合")]
        public static object[] merge([ActionNodeParam("多个集合")] Array[] collections)
        {
            // A null list of collections yields null, unlike the collection nodes above, which
            // return empty arrays.
            if (collections == null)
                return null;
            var list = new List<object>();
            // Elements are appended in collection order and then element order, and duplicates are
            // kept. For example, [a, b] and [b] merge to [a, b, b].
            foreach (var collection in collections)
            {
                foreach (var element in collection)
                    list.Add(element);
            }
            return list.ToArray();
        }

        [THHActionMethod(111036, "集合运算", "转换集合类型")]
        [return: ActionNodeParam("特定类型的集合")]
        public static Array castCollectionType([ActionNodeParam("集合")] Array array, [ActionNodeParam("类型", true)] TypeName typeName)
        {
            // The type name is converted to string so that a missing name can be detected.
            if (array == null || (string)typeName == null)
                return null;
            // An unknown type name yields null rather than an untyped array.
            var typeToCast = GraphTypes.getTypeByName(typeName);
            if (typeToCast == null)
                return null;
            // The result has the same length as the input, and each kept element stays at its
            // original index.
            var resultArray = Array.CreateInstance(typeToCast, array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                var elem = array.GetValue(i);
                // Null and non-assignable elements are skipped, so their slots keep the element
                // type's default value. For example, casting [card, 3, null] to a card type gives
                // [card, null, null].
                if (elem == null)
                    continue;
                var type = elem.GetType();
                if (!typeToCast.IsAssignableFrom(type))
                    continue;
                resultArray.SetValue(elem, i);
            }
            return resultArray;
        }

        [ObsoletedKeyMethod(107001, "效果", "该效果")]
        [return: ActionNodeParam("效果")]
        public static Effect thisEffect(Effect effect)
        {
            // The argument is returned unchanged.
            return effect;
        }

        [ObsoletedKeyMethod(107002, "效果", "效果具有标签")]
        public static bool effectHasTag([ActionNodeParam("效果")] Effect effect, [ActionNodeParam("效果标签")] EffectTag tag)
        {
            // A null tag never matches.
            if ((string)tag == null)
                return false;
            // Only GeneratedEffect instances carry tags; any other effect, or null, gives false.
            return (effect as GeneratedEffect)?.hasTag(tag) ?? false;
        }

        [ObsoletedKeyMethod(107003, "效果", "获取效果属性")]
        public static object getEffectProp([ActionNodeParam("效果")] Effect effect, [ActionNodeParam("属性名称")] string propName)
        {
            // Effects that are not GeneratedEffect, and null effects, give null.
            return (effect as GeneratedEffect)?.getProp(propName);
        }

        [ObsoletedKeyMethod(107004, "效果", "获取卡牌的所有效果")]
        [return: ActionNodeParam("效果集合")]
        public static Effect[] getAllCardEffects(CardEngine game, [ActionNodeParam("卡牌")] Card card)
        {
            if (card == null)
                return Array.Empty<Effect>();
            List<Effect> list = new List<Effect>();
            // A silenced card loses the effects of its definition, but the effects of its buffs
            // are still collected.
            if (!card.isSilenced(game))
                list.AddRange(card.define.getEffects());
            // Buff effects come after definition effects, in the order getBuffs returns the buffs.
            foreach (var buff in card.getBuffs())
                list.AddRange(buff.getEffects());
            return list.ToArray();
        }

        [ObsoletedKeyMethod(107005, "效果", "获取增益的所有效果")]
        [return: ActionNodeParam("效果集合")]
        public static Effect[] getAllBuffEffects([ActionNodeParam("增益")] Buff buff)
        {
            if (buff == null)
                return Array.Empty<Effect>();
            return buff.getEffects().ToArray();
        }

        [ObsoletedKeyMethod(107006, "效果", "获取卡牌定义的所有效果")]
        [return: ActionNodeParam("效果集合")]
        public static Effect[] getAllCardDefineEffects([ActionNodeParam("卡牌定义")] CardDefine cardDefine)
        {
            if (cardDefine == null)
                return Array.Empty<Effect>();
            return cardDefine.getEffects().ToArray();
        }

        [THHActionMethod(107007, "效果", "获取效果的合法使用目标")]
        [return: ActionNodeParam("合法目标集合")]
        public static Card[] getAllLegalEffectTargets(CardEngine game, [ActionNodeParam("效果")] Effect effect, [ActionNodeParam("源卡牌")] Card source, [ActionNodeParam("增益")] Buff buff, [ActionNodeParam("已选卡牌")] Card[] selectedTargets)
        {
            // A null effect or a null source gives no targets; a null buff or a null
            // selectedTargets is passed through unchanged.
            if (effect == null || source == null)
                return Array.Empty<Card>();
            return effect.getAvaliableTargets(game, source, buff, selectedTargets);
        }

        [THHActionMethod(107008, "效果", "效果类型判断")]
        [return: ActionNodeParam("真值")]
        public static bool checkEffectType([ActionNodeParam("效果")] Effect effect, [ActionNodeParam("效果类型", true)] EffectType type)
        {
            if (effect == null)
                return false;
            // The first runtime type that matches decides the result. An Effect of any other class
            // gives false for every type.
            if (effect is GeneratedAura)
                return type == EffectType.Aura;
            if (effect is GeneratedEventEffect)
                return type == EffectType.Event;
            if (effect is GeneratedActiveEffect)
                return type == EffectType.Active;
            if (effect is GeneratedPassiveEffect)
                return type == EffectType.Passive;
            return false;
        }

        [THHActionMethod(107009, "效果", "获取效果所属卡牌定义或增益定义")]
        public static void getEffectCardDefineOrBuffDefine(CardEngine game, [ActionNodeParam("效果")] Effect effect, [ActionNodeParam("卡牌定义")] out CardDefine cardDefine, [ActionNodeParam("增益定义")] out BuffDefine buffDefine, [ActionNodeParam("属于卡牌定义")] out bool isCardDefine)
        {
            // All three out values are assigned on every path, as out parameters require.
            if (effect == null)
            {
                cardDefine = null;
                buffDefine = null;
                isCardDefine = false;
            }
            else if (effect.cardDefineRef != null)
            {
                // A card definition reference takes precedence over a buff definition reference.
                // isCardDefine is true here even if getDefine resolves to null.
                cardDefine = game.getDefine(effect.cardDefineRef);
                buffDefine = null;
                isCardDefine = true;
            }
            else if (effect.buffDefineRef != null)
            {
                cardDefine = null;
                buffDefine = game.getBuffDefine(effect.buffDefineRef);
                isCardDefine = false;
            }
            else
            {
                cardDefine = null;
                buffDefine = null;
                isCardDefine = false;
            }
        }

        [THHActionMethod(107010, "效果", "事件效果类型判断")]
        [return: ActionNodeParam("真值")]
        public static bool checkEventEffectType([ActionNodeParam("效果")] Effect effect, [ActionNodeParam("事件类型", true)] EventTriggerTime triggerTime)
        {
            // Only GeneratedEventEffect instances with an event entry can match; everything else
            // gives false.
            if (effect == null || triggerTime == null)
                return false;
            var genEffect = effect as GeneratedEventEffect;
            if (genEffect == null)
                return false;
            if (genEffect.eventEntry == null)
                return false;
            // The entry's trigger time is compared to the requested one with ==.
            return genEffect.eventEntry.triggerTime == triggerTime;
        }

        [Obsolete]
        [ObsoletedKeyMethod(109002, "事件记录", "获取事件记录变量")]
        [return: ActionNodeParam("值")]
        public static object getRecordVariable(CardEngine game, [ActionNodeParam("事件记录")] EventRecord record, [ActionNodeParam("变量名")] EventVarName varName)
        {
            // A null record gives null.
            if (record == null)
                return null;
            var result = record.getVar(varName);
            // For a CardState, the node returns a snapshot of the card that has been passed
            // through triggers.revertChanges together with the recorded stateIndex, and not
            // state.card itself.
            if (result is CardState)
            {
                var state = (CardState)result;
                var snapshot = game.snapshotCard(state.card);
                game.triggers.revertChanges(snapshot, state.stateIndex);
                return snapshot;
            }
            return result;
        }

        [THHActionMethod(207001, "效果", "发动效果")]
        public static async Task triggerEffect(Flow flow, ActionNode node, CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("增益")] Buff buff, [ActionNodeParam("效果")] Effect effect, [ActionNodeParam("事件")] EventArg eventArg, [ActionNodeParam("目标卡牌集合")] Card[] targets, [ActionNodeParam("忽略触发条件")] bool ignoreTriggerCondition, [ActionNodeParam("发动效果事件", false, false, true)] [NodeParamEventType(typeof(EffectTriggerEventDefine))] EventArg outEvent)
        {
            // The output port is still set, to null, so nodes downstream read a defined value when
            // no effect is given.
            if (effect == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return;
            }
            // ignoreTriggerCondition decides the path: doEvent runs the event directly, while
            // doEventIfValid goes through the validity check.
            if (ignoreTriggerCondition)
                outEvent = await EffectTriggerEventDefine.doEvent(game, card, buff, effect, eventArg, targets);
            else
                outEvent = await EffectTriggerEventDefine.doEventIfValid(game, card, buff, effect, eventArg, targets);
            // The event is written to the node's output port with setOutParam; assigning the
            // parameter alone would not reach downstream nodes.
            setOutParam(flow, node, nameof(outEvent), outEvent);
        }

        [Obsolete]
        [THHActionMethod(109009, "事件记录", "转换事件记录类型")]
        [return: ActionNodeParam("事件记录")]
        public static EventRecord castEventRecordType([ActionNodeParam("事件记录")] EventRecord eventRecord, [ActionNodeParam("事件类型", true)] EventReference eventReference)
        {
            // A null record or reference gives null.
            if (eventRecord == null || eventReference == null)
                return null;
            var curEventDefine = eventRecord.eventArg.define;
            // The record is returned unchanged only when both the card pool id and the event name
            // of its event define match the reference; otherwise null is returned.
            if (curEventDefine.cardPoolId != eventReference.cardPoolId || curEventDefine.eventName != eventReference.eventName)
                return null;
            return eventRecord;
        }

        [Obsolete]
        [ObsoletedKeyMethod(109003, "事件记录", "事件记录类型判断")]
        [return: ActionNodeParam("真值")]
        public static bool checkEventRecordType(CardEngine game, [ActionNodeParam("事件记录")] EventRecord evt, [ActionNodeParam("事件类型", true)] EventReference argRef)
        {
            if (evt == null || argRef == null)
                return false;
            var eventDefine = evt.eventArg.define;
            // Matching uses the same pair of fields as castEventRecordType: the card pool id and
            // the event name.
            if (eventDefine.cardPoolId == argRef.cardPoolId && eventDefine.eventName == argRef.eventName)
                return true;
            return false;
        }

        [Obsolete]
        [ObsoletedKeyMethod(109004, "事件记录", "获取本局游戏事件记录")]
        [return: ActionNodeParam("事件记录集合")]
        public static EventRecord[] getEventRecordsThisGame(CardEngine game)
        {
            // The records are fetched with both getEventRecords flags set to false.
            return game.triggers.getEventRecords(false, false).ToArray();
        }

        [Obsolete]
        [ObsoletedKeyMethod(109005, "事件记录", "获取本回合事件记录")]
        [return: ActionNodeParam("事件记录集合")]
        public static EventRecord[] getEventRecordsThisTurn(CardEngine game)
        {
            // With farther and nearer both 0, the result is every record after the latest turn
            // start plus that turn-start record itself.
            return getEventRecordsInTurnsBefore(game, 0, 0);
        }

        [Obsolete]
        [ObsoletedKeyMethod(109006, "事件记录", "获取前X-Y回合内的事件记录")]
        [return: ActionNodeParam("事件记录集合")]
        public static EventRecord[] getEventRecordsInTurnsBefore(CardEngine game, [ActionNodeParam("前X回合开始")] int farther, [ActionNodeParam("前Y回合结束")] int nearer)
        {
            // counter is the number of turn-start records already passed while walking from the
            // newest record back to the oldest.
            EventRecord[] records = game.triggers.getEventRecords(false, false);
            List<EventRecord> result = new List<EventRecord>();
            int counter = 0;
            // Records are visited from newest to oldest.
            for (int i = records.Length - 1; i >= 0; i--)
            {
                EventRecord evt = records[i];
                // The walk stops once it has moved past the turn-start record of turn farther. If
                // farther is negative, the result is always empty.
                if (counter > farther)
                    break;
                // Insert at index 0 puts the result back in chronological order. If farther is
                // less than nearer, nothing is ever inserted.
                if (counter >= nearer)
                    result.Insert(0, evt);
                // The counter is raised after the inclusion check, so each turn's own start record
                // belongs to that turn. For example, with farther 2 and nearer 1, the latest turn
                // is skipped, and the previous two turns, each with its start record, are
                // returned.
                if (evt.eventArg.define is TurnStartEventDefine)
                    counter++;
            }
            return result.ToArray();
        }
    }
}
