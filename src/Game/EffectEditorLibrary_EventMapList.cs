/*
 * Supplies the event, map and list nodes of the static partial EffectEditorLibrary, each tagged
 * with a numeric id, so that effect graphs can read and change event arguments, query a
 * CardEngine's recorded event history, build key-value maps and run per-element list steps. Most
 * public methods return null, false, -1 or an empty array on null input instead of throwing.
 * History queries read game.triggers.getRecordedEvents(false, false) and count
 * TurnStartEventDefine events to work out turns. The private list methods bind each element to an
 * "element" port and then evaluate a graph port through the shared Flow, inside a scope entered
 * and exited around the evaluation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using JetBrains.Annotations;
using TouhouCardEngine;
using TouhouHeartstone;
using TouhouHeartstone.Library.BuffMethods;
using TouhouCardEngine.Interfaces;

namespace Game {
public static partial class EffectEditorLibrary {
    /// <summary>
    ///     查看<paramref name="card"/>受<paramref name="record"/>作用后的卡牌快照
    /// </summary>
    [Obsolete]
    [ObsoletedKeyMethod(109007, "事件记录", "获取卡牌在某事件时的快照")]
    [return: ActionNodeParam("卡牌快照")]
    public static CardSnapshot getSnapshotOfCardAfterEvent(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("事件记录")] EventRecord record) {
        // A null card or record gives null; otherwise the record's eventArg goes to the same
        // engine call as the newer getSnapshotOfCardAfterEvent overload below.
        if (card == null || record == null) {
            return null;
        }
        return game.getCardSnapshotAfterEvent(card, record.eventArg);
    }

    [ObsoletedKeyMethod(108001, "事件", "当前事件")]
    [return: ActionNodeParam("事件")]
    public static EventArg thisEvent(EventArg eventArg) {
        // Identity node: the event passed in comes back unchanged.
        return eventArg;
    }

    [ObsoletedKeyMethod(108002, "事件", "获取变量", "GetVariable")]
    [return: ActionNodeParam("值")]
    public static object getVariable([ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("变量名")] EventVarName varName) {
        if (eventArg == null || varName == null) {
            return null;
        }

        // Null event or null name short-circuits to null before getVar is reached.
        return eventArg.getVar(varName);
    }

    /// <summary>
    /// Works as a filter rather than a conversion: the same object comes back when it matches the
    /// reference, and null comes back when it does not, so graph callers must null-check the
    /// result.
    /// </summary>
    [THHActionMethod(108003, "事件", "转换事件类型")]
    [return: ActionNodeParam("事件")]
    public static EventArg castEventType(
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("事件类型", true)] EventReference eventReference
    ) {
        if (eventArg == null) {
            return null;
        }

        // A missing reference or EventReference.ANY matches every event, so the event passes
        // through untouched.
        if (eventReference == null || eventReference == EventReference.ANY) {
            return eventArg;
        }

        EventDefine eventDefine = eventArg.define;
        // A match needs both the card pool id and the event name to be equal; for example, the
        // same name from another pool yields null.
        if (eventDefine.cardPoolId != eventReference.cardPoolId
            || eventDefine.eventName != eventReference.eventName) {
            return null;
        }

        return eventArg;
    }

    [ObsoletedKeyMethod(208001, "事件", "设置变量", "SetVariable")]
    [EventNode(typeof(SetEventVarEventDefine))]
    public static void setVariable(
        CardEngine game,
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("变量名")] EventVarName varName,
        [ActionNodeParam("值")] object value) {
        if (eventArg == null || varName == null) {
            return;
        }

        // The change goes through changeEventVar with the game rather than a direct write, which
        // matches the SetEventVarEventDefine event this node is tied to.
        eventArg.changeEventVar(game, varName, value);
    }

    /// <summary>
    ///     阻止事件<paramref name="eventArg"/>
    /// </summary>
    [ObsoletedKeyMethod(208002, "事件", "阻止事件")]
    public static void stopEvent(
        [ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return;
        }

        // Only the isCanceled flag is set here; nothing else about the event is touched.
        eventArg.isCanceled = true;
    }

    /// <summary>
    ///     更改攻击目标
    /// </summary>
    [Obsolete]
    [ObsoletedKeyMethod(208003, "事件", "更改攻击目标")]
    public static void changeAttackTarget(CardEngine game,
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("目标卡牌")] Card target) {
        // Events whose define is not AttackEventDefine are left as they are, with no error.
        if (eventArg.define is AttackEventDefine) {
            eventArg.changeEventVar(game, "目标卡牌", target);
        }
    }

    /// <summary>
    ///     更改使用的目标
    /// </summary>
    [Obsolete]
    [ObsoletedKeyMethod(208004, "事件", "更改使用目标")]
    public static void changeUseTargets(CardEngine game,
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("集合")] Card[] target) {
        // The targets are replaced only when the event's current "目标" array is non-empty; an event
        // with zero targets keeps its empty array.
        if (eventArg.getVar<Card[]>("目标").Length != 0) {
            eventArg.changeEventVar(game, "目标", target);
        }
    }

    /// <summary>
    ///     更改伤害的目标
    /// </summary>
    [Obsolete]
    [ObsoletedKeyMethod(208005, "事件", "伤害/更改受伤卡牌")]
    public static void damageEvent_changeTarget(CardEngine game,
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("卡牌")] Card target) {
        // Replaces "卡牌" only on damage events; other event kinds are silently ignored.
        if (eventArg.define is DamageEventDefine) {
            eventArg.changeEventVar(game, "卡牌", target);
        }
    }

    /// <summary>
    ///     更改伤害源
    /// </summary>
    [Obsolete]
    [ObsoletedKeyMethod(208006, "事件", "伤害/更改伤害源")]
    public static void damageEvent_changeSource(CardEngine game,
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("卡牌")] Card source) {
        // Replaces "伤害来源" only on damage events; other event kinds are silently ignored.
        if (eventArg.define is DamageEventDefine) {
            eventArg.changeEventVar(game, "伤害来源", source);
        }
    }

    /// <summary>
    ///     更改伤害值
    /// </summary>
    [Obsolete]
    [ObsoletedKeyMethod(208007, "事件", "伤害/更改伤害值")]
    public static void damageEvent_changeValue(CardEngine game,
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("值")] int value) {
        // The damage amount lives under "伤害值", unlike the heal node below, which writes "值".
        if (eventArg.define is DamageEventDefine) {
            eventArg.changeEventVar(game, "伤害值", value);
        }
    }

    /// <summary>
    ///     更改治疗值
    /// </summary>
    [Obsolete]
    [ObsoletedKeyMethod(208008, "事件", "治疗/更改治疗值")]
    public static void healEvent_changeValue(CardEngine game,
        [ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("值")] int value) {
        // Only heal events are changed, through their "值" variable.
        if (eventArg.define is HealEventDefine) {
            eventArg.changeEventVar(game, "值", value);
        }
    }

    /// <summary>
    ///     检查<paramref name="eventArg"/>类型是否为<paramref name="argRef"/>
    /// </summary>
    [THHActionMethod(108004, "事件", "事件类型判断")]
    [return: ActionNodeParam("真值")]
    public static bool checkEventType([ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("事件类型", true)] EventReference argRef) {
        // Uses the same matching rule as castEventType but returns a bool: a null event is false,
        // while a null or ANY reference is true for any non-null event.
        if (eventArg == null) {
            return false;
        }
        if (argRef == null || argRef == EventReference.ANY) {
            return true;
        }
        EventDefine eventDefine = eventArg.define;
        if (eventDefine.cardPoolId == argRef.cardPoolId && eventDefine.eventName == argRef.eventName) {
            return true;
        }
        return false;
    }

    /// <summary>
    ///     获取至目前为止发生的游戏事件
    /// </summary>
    /// <param name="eventRef">事件参考，为null或EventReference.ANY时不筛选</param>
    [THHActionMethod(108005, "事件", "获取本局游戏事件")]
    [return: ActionNodeParam("事件集合")]
    public static EventArg[] getEventsThisGame(CardEngine game,
        [ActionNodeParam("事件类型", true)] EventReference eventRef) {
        if (eventRef == null || eventRef == EventReference.ANY) {
            // Without a type filter, the full recorded list is taken and entries that are not
            // EventArg are dropped by OfType.
            return game.triggers.getRecordedEvents(false, false).OfType<EventArg>().ToArray();
        }

        // With a type filter, the engine's per-define query does the filtering, with the same two
        // false flags as the unfiltered path.
        return game.triggers.getRecordedEventsOfDefine(eventRef, false, false).OfType<EventArg>().ToArray();
    }

    [THHActionMethod(108006, "事件", "获取本回合事件")]
    [return: ActionNodeParam("事件集合")]
    public static EventArg[] getEventsThisTurn(CardEngine game) {
        // The current turn is the span where both bounds are zero, i.e. turnCount 0 only.
        return getEventsInTurnsBefore(game, 0, 0);
    }

    /// <summary>
    ///     获取前X-Y回合内的事件
    /// </summary>
    /// <param name="nearer">回合结束值，0表示至当前回合</param>
    /// <param name="farther">回合开始值，0表示从当前回合起</param>
    [THHActionMethod(108007, "事件", "获取前X-Y回合内的事件")]
    [return: ActionNodeParam("事件集合")]
    public static EventArg[] getEventsInTurnsBefore(
        CardEngine game,
        [ActionNodeParam("前X回合开始")] int farther,
        [ActionNodeParam("前Y回合结束")] int nearer) {
        // Walks the record from newest to oldest. turnCount is the number of turn-start events
        // already passed, so 0 is the current turn, and an event is kept when nearer <= turnCount
        // <= farther.
        IEventArg[] events = game.triggers.getRecordedEvents(false, false);
        List<EventArg> ret = new List<EventArg>();
        int turnCount = 0;
        // Trace: for [TS1, a, b, TS2, c, d] with (0, 0), d and c are kept, TS2 is kept and then
        // raises turnCount to 1, and b breaks the loop, giving [TS2, c, d]; with (1, 1) the result
        // is [TS1, a, b]. If farther < nearer, nothing is kept.
        for (int i = events.Length - 1; i >= 0; i--) {
            if (events[i] is EventArg eventArg) {
                // turnCount never falls while walking backwards, so once it exceeds farther no
                // older event can qualify and the loop stops early.
                if (farther < turnCount) {
                    break;
                }

                if (turnCount >= nearer) {
                    // Inserting at the front keeps the returned events in chronological order
                    // despite the backward walk.
                    ret.Insert(0, eventArg);
                }

                // The counter rises after the turn-start event is handled, so that event belongs
                // to its own turn rather than the previous one.
                if (eventArg.define is TurnStartEventDefine) {
                    turnCount++;
                }
            }
        }

        return ret.ToArray();
    }

    /// <summary>
    ///     获取卡牌在某事件前的快照
    /// </summary>
    [THHActionMethod(108008, "事件", "获取卡牌在某事件前的快照")]
    [return: ActionNodeParam("卡牌快照")]
    public static CardSnapshot getSnapshotOfCardBeforeEvent(
        CardEngine game,
        [ActionNodeParam("卡牌")] Card card,
        [ActionNodeParam("事件")] EventArg eventArg) {
        if (card == null || eventArg == null) {
            return null;
        }

        // Null card or event yields null; the engine works out the card's state before the given
        // event.
        return game.getCardSnapshotBeforeEvent(card, eventArg);
    }

    /// <summary>
    ///     获取卡牌在某事件后的快照
    /// </summary>
    [THHActionMethod(108009, "事件", "获取卡牌在某事件后的快照")]
    [return: ActionNodeParam("卡牌快照")]
    public static CardSnapshot getSnapshotOfCardAfterEvent(
        CardEngine game,
        [ActionNodeParam("卡牌")] Card card,
        [ActionNodeParam("事件")] EventArg eventArg) {
        if (card == null || eventArg == null) {
            return null;
        }

        // Same guard as the before-snapshot node, but the engine returns the state after the
        // event.
        return game.getCardSnapshotAfterEvent(card, eventArg);
    }

    [THHActionMethod(108010, "事件", "获取事件重复次数")]
    [return: ActionNodeParam("重复次数")]
    public static int getEventRepeatTime([ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return 0;
        }

        // A null event reads as zero repeats.
        return eventArg.repeatTime;
    }

    [THHActionMethod(208009, "事件", "设置事件重复次数")]
    public static void setEventRepeatTime([ActionNodeParam("事件")] EventArg eventArg,
        [ActionNodeParam("重复次数")] int times) {
        if (eventArg == null) {
            return;
        }

        // The count is stored exactly as given, with no clamping.
        eventArg.repeatTime = times;
    }

    [THHActionMethod(108011, "事件", "获取事件发生的回合")]
    [return: ActionNodeParam("回合数")]
    public static int getTurnOfEvent(CardEngine game, [ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return -1;
        }

        // The position of the event in the recorded list decides its turn, so an event absent from
        // the record yields -1, the same as a null event.
        IEventArg[] events = game.triggers.getRecordedEvents(false, false);
        int index = Array.IndexOf(events, eventArg);
        if (index < 0) {
            return -1;
        }

        // Counts turn-start events up to and including this one; for [TS1, a, TS2, b], b is at
        // index 3 and gets 2, while an event recorded before any turn start gets 0.
        return events.Take(index + 1).Where(e => e.define is TurnStartEventDefine).Count();
    }

    [THHActionMethod(108012, "事件", "获取事件的父事件")]
    [return: ActionNodeParam("父事件")]
    public static EventArg getParentOfEvent(CardEngine game, [ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return null;
        }

        // A parent that is not an EventArg is reported as null, the same as having no parent.
        if (eventArg.parent is EventArg parent) {
            return parent;
        }

        return null;
    }

    [THHActionMethod(108013, "事件", "获取事件的子事件")]
    [return: ActionNodeParam("子事件")]
    public static EventArg[] getChildrenOfEvent(CardEngine game, [ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return Array.Empty<EventArg>();
        }

        // Only the EventArg entries from getAllChildEvents are returned.
        return eventArg.getAllChildEvents().OfType<EventArg>().ToArray();
    }

    [THHActionMethod(108014, "事件", "获取事件发生的事件链")]
    [return: ActionNodeParam("事件链")]
    public static EventArg[] getChainOfEvent(CardEngine game, [ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return Array.Empty<EventArg>();
        }

        // Collects ancestors from the immediate parent up to the root, without the event itself;
        // ancestors that are not EventArg are skipped, but the walk still goes through them.
        List<EventArg> ret = new List<EventArg>();
        IEventArg thisArg = eventArg.parent;
        while (thisArg != null) {
            if (thisArg is EventArg e) {
                ret.Add(e);
            }
            thisArg = thisArg.parent;
        }

        return ret.ToArray();
    }

    [THHActionMethod(108015, "事件", "获取事件发生时引发的事件")]
    [return: ActionNodeParam("子事件")]
    public static EventArg[] getChildrenOfEventBefore(CardEngine game, [ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return Array.Empty<EventArg>();
        }

        // Reads only the beforeChildrenEvents list, as opposed to afterChildrenEvents in the next
        // node.
        return eventArg.beforeChildrenEvents.OfType<EventArg>().ToArray();
    }

    [THHActionMethod(108016, "事件", "获取事件发生后引发的事件")]
    [return: ActionNodeParam("子事件")]
    public static EventArg[] getChildrenOfEventAfter(CardEngine game, [ActionNodeParam("事件")] EventArg eventArg) {
        if (eventArg == null) {
            return Array.Empty<EventArg>();
        }

        // Reads only the afterChildrenEvents list.
        return eventArg.afterChildrenEvents.OfType<EventArg>().ToArray();
    }

    [Obsolete]
    [ObsoletedKeyMethod(109001, "事件", "获取当前回合数（过时）")]
    [return: ActionNodeParam("回合数")]
    public static int getTurnCountObsolete(CardEngine game) {
        // Returns one less than THHGame.getTurnCount, so this node and getTurnCount below always
        // differ by exactly one.
        return THHGame.getTurnCount(game) - 1;
    }

    [THHActionMethod(109008, "事件", "获取当前回合数")]
    [return: ActionNodeParam("回合数")]
    public static int getTurnCount(CardEngine game) {
        return THHGame.getTurnCount(game);
    }

    /// <summary>
    /// Maps node ids, numbered like the attribute ids in this file, to a name string.
    /// </summary>
    [Obsolete]
    public static readonly Dictionary<int, string> obsoleteConstNodeDict = new Dictionary<int, string> {
        {112001, "value"},
        {112003, "value"},
        {112006, "value"},
        {103002, "cardRef"},
        {106002, "buffDefine"}
    };

    #region 映射

    [THHActionMethod(113001, "映射", "创建映射集合")]
    [return: ActionNodeParam("映射集合")]
    public static GraphMap createMap(
        CardEngine game,
        [ActionNodeParam("元素", false, true)] Pair[] elements) {
        // Each key and value is resolved before storing: a BuffReference becomes its buff define,
        // any other DefineReference becomes its define, and anything else is stored as is.
        // BuffReference is tested first, so an object that is both takes the buff path.
        GraphMap ret = new GraphMap();
        foreach (var pair in elements) {
            object key = pair.key is BuffReference buffReference1 ? game.getBuffDefine(buffReference1) :
                pair.key is DefineReference r1 ? game.getDefine(r1) : pair.key;
            object value = pair.value is BuffReference buffReference2 ? game.getBuffDefine(buffReference2) :
                pair.value is DefineReference r2 ? game.getDefine(r2) : pair.value;
            ret.SetMap(key, value);
        }
        return ret;
    }

    [THHActionMethod(213001, "映射", "设置映射")]
    [return: ActionNodeParam("映射集合")]
    public static GraphMap setMap([ActionNodeParam("映射集合")] GraphMap map,
        [ActionNodeParam("键")] object key, [ActionNodeParam("值")] object value) {
        // Changes the given map in place and returns the same instance; a null map gives null.
        if (map == null) {
            return null;
        }
        // A null key leaves the map untouched and still returns it, so chained nodes keep working.
        if (key == null) {
            return map;
        }
        map.SetMap(key, value);

        return map;
    }

    [THHActionMethod(213002, "映射", "移除映射")]
    [return: ActionNodeParam("映射集合")]
    public static GraphMap removeMap([ActionNodeParam("映射集合")] GraphMap map,
        [ActionNodeParam("键")] object key) {
        // Same contract as setMap: a null map gives null, a null key returns the map unchanged,
        // and otherwise the removal is in place.
        if (map == null) {
            return null;
        }
        if (key == null) {
            return map;
        }
        map.RemoveMap(key);

        return map;
    }

    [THHActionMethod(113002, "映射", "是否存在映射")]
    [return: ActionNodeParam("真值")]
    public static bool hasMap([ActionNodeParam("映射集合")] GraphMap map,
        [ActionNodeParam("键")] object key) {
        // Either input being null reads as "no mapping".
        if (map == null) {
            return false;
        }
        if (key == null) {
            return false;
        }

        return map.HasMap(key);
    }

    [THHActionMethod(113003, "映射", "获取映射值")]
    [return: ActionNodeParam("值")]
    public static object getMapValue([ActionNodeParam("映射集合")] GraphMap map,
        [ActionNodeParam("键")] object key) {
        // Null map or null key gives null, which a caller cannot tell apart from a key mapped to
        // null.
        if (map == null) {
            return null;
        }
        if (key == null) {
            return null;
        }
        return map.GetMapValue(key);
    }

    [THHActionMethod(113004, "映射", "获取映射的所有键")]
    [return: ActionNodeParam("键")]
    public static object[] getMapKeys([ActionNodeParam("映射集合")] GraphMap map) {
        // Unlike the event nodes, a null map gives null here rather than an empty array.
        if (map == null) {
            return null;
        }
        return map.GetMapKeys();
    }

    [THHActionMethod(113005, "映射", "获取映射的所有值")]
    [return: ActionNodeParam("值")]
    public static object[] getMapValues([ActionNodeParam("映射集合")] GraphMap map) {
        // A null map gives null, not an empty array.
        if (map == null) {
            return null;
        }
        return map.GetMapValues();
    }

    #endregion

    #region 列表操作

    /// <summary>
    /// Lazily filters the list with Where, so the condition runs only when the result is
    /// enumerated, and the flow must still be usable then.
    /// </summary>
    [ListActionNodeMethod] [DynamicActionHandler(typeof(ListNodeGenerics))] [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Local")]
    private static IEnumerable<object> Select([ItemNode(0)] ControlInput filter, [ItemNode(1)] ActionNode node,
        Flow flow, CardEngine game, List<object> list) {
        return list.Where(c => {
            bool passed = true;
            if (filter != null) {
                // The condition is the first value output of the filter's node; with no filter,
                // every element passes.
                ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
                ValueOutput condition = filter?.node.getOutputPorts<ValueOutput>().FirstOrDefault();
                // Each element is bound to the "element" port inside a fresh scope and the bool is
                // read synchronously through .Result before the scope is exited.
                flow.EnterScope();
                flow.setValue(elementPort, c);
                passed = game.getValue<bool>(flow, condition).Result;
                flow.ExitScope();
            }

            return passed;
        });
    }
    
    [ListActionNodeMethod] [DynamicActionHandler(typeof(ListNodeGenerics))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Local")]
    private static IEnumerable<object> Apply([ItemNode(0)] ActionNode node, Flow flow, CardEngine game,
        List<object> list) {
        // The result port is the first value output of the node; when none exists, every element
        // maps to null.
        ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
        ValueOutput resultPort = node.getOutputPorts<ValueOutput>().FirstOrDefault();
        return list.Select(obj => {
            // Unlike Select, the element is bound before the scope is entered, and only the
            // evaluation runs inside it.
            flow.setValue(elementPort, obj);
            object result = null;
            if (resultPort != null) {
                flow.EnterScope();
                result = game.getValue<object>(flow, resultPort).Result;
                flow.ExitScope();
            }

            return result;
        });
    }
    
    [ListActionNodeMethod] [DynamicActionHandler(typeof(ListNodeGenerics))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedMember.Local")]
    private static IEnumerable<object> Map([ItemNode(0)] ValueOutput elementPort,
        [ItemNode(1)] NodeValueRef<object> condition, Flow flow, CardEngine game, List<object> list) {
        // Both the element port and the value to compute are supplied directly; each element is
        // bound, then the value is read synchronously inside its own scope.
        return list.Select(obj => {
            flow.setValue(elementPort, obj);
            flow.EnterScope();
            object result = condition.getValue(flow, null).Result;
            flow.ExitScope();
            return result;
        });
    }
    #endregion
}
}
