/*
 * Makes player, pile and buff operations available as static node methods for the effect editor.
 * Each method carries a numeric key, a category and a display name. Most methods return a neutral
 * value (0, false, null or an empty array) when an input is null instead of calling into the game
 * layer. Event methods await a THHPlayer, THHCard or THHBuff call and publish the returned
 * EventArg through setOutParam under "outEvent", and they publish null on the early-return path so
 * that port is written either way. Card filters bind each candidate card to an output port inside
 * its own flow scope, evaluate the wired condition, then leave the scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Object = System.Object;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Threading.Tasks;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;
using AsPackage;
using MukioI18n;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using UnityEngine.TextCore;
using HSVPicker;
using TouhouCardEngine.Interfaces.FlowNodes;
using UnityEngine.EventSystems;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        [ObsoletedKeyMethod(101014, "玩家", "获取当前灵力值")]
        [return: ActionNodeParam("值")]
        public static int getGem(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            // A null player reads as 0 gems, so a node with no player wired still yields a number
            // instead of throwing.
            if (player == null) return 0;
            return THHPlayer.getGem(player);
        }
        
        [ObsoletedKeyMethod(101015, "玩家", "获取灵力上限")]
        [return: ActionNodeParam("值")]
        public static int getMaxGem(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            // Same null rule as getGem: a missing player reports a maximum of 0.
            if (player == null) return 0;
            return THHPlayer.getMaxGem(player);
        }
        
        [EventNode(typeof(SetGemEventDefine))]
        [ObsoletedKeyMethod(201001, "玩家", "设置当前灵力值")]
        public static async Task setGem(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int count, [ActionNodeParam("设置灵力值事件", isOut: true)][NodeParamEventType(typeof(SetGemEventDefine))] EventArg outEvent)
        {
            // Without a player nothing is changed, but outEvent is still set to null so nodes
            // reading the port get an explicit empty event.
            if (player == null) { setOutParam(flow, node, "outEvent", null); return; }
            outEvent = await THHPlayer.setGem(player, game, count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        [EventNode(typeof(SetGemEventDefine))]
        [ObsoletedKeyMethod(201008, "玩家", "增加当前灵力值")]
        public static async Task addGem(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int count, [ActionNodeParam("设置灵力值事件", isOut: true)][NodeParamEventType(typeof(SetGemEventDefine))] EventArg outEvent)
        {
            if (player == null) { setOutParam(flow, node, "outEvent", null); return; }
            // Adding is a read-then-set through setGem: with 3 gems and count 2 the new value
            // requested is 5, and a negative count lowers it. No bound is applied in this method.
            outEvent = await THHPlayer.setGem(player, game, THHPlayer.getGem(player) + count);
            setOutParam(flow, node, "outEvent", outEvent);
        }
        
        [EventNode(typeof(SetMaxGemEventDefine))]
        [ObsoletedKeyMethod(201009, "玩家", "设置灵力上限")]
        public static async Task setMaxGem(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int count, [ActionNodeParam("设置最大灵力值事件", isOut: true)][NodeParamEventType(typeof(SetMaxGemEventDefine))] EventArg outEvent)
        {
            if (player == null) { setOutParam(flow, node, "outEvent", null); return; }
            // The set-gem event returned by THHPlayer.setMaxGem is what gets published on the out
            // port.
            outEvent = await THHPlayer.setMaxGem(player, game, count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        [EventNode(typeof(SetMaxGemEventDefine))]
        [ObsoletedKeyMethod(201010, "玩家", "增加灵力上限")]
        public static async Task addMaxGem(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int count, [ActionNodeParam("设置最大灵力值事件", isOut: true)][NodeParamEventType(typeof(SetMaxGemEventDefine))] EventArg outEvent)
        {
            if (player == null) { setOutParam(flow, node, "outEvent", null); return; }
            // Same read-then-set as addGem but on the maximum: a maximum of 7 with count 1
            // requests 8.
            outEvent = await THHPlayer.setMaxGem(player, game, THHPlayer.getMaxGem(player) + count);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        // 已过时，使用revealDuel
        [Obsolete][THHActionMethod(201011, "玩家", "信仰对决（过时）", new string[] { "信仰对决" })] 
        [return: ActionNodeParam("是否胜利")]
        public static bool faithduel(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("筛选条件")] ControlInput filter, [ActionNodeParam("筛选卡牌", isOut : true)] Card element, [ActionNodeParam("己方卡牌", isOut : true)] Card selfCard, [ActionNodeParam("对方卡牌", isOut : true)] Card opponentCard)
        {
            // A null player counts as a lost duel, and none of the out ports are written on this
            // path.
            if (player == null) return false;
            EventArg outEvent = THHPlayer.revealDuel(player, game, 
                (c)=> {
                    bool result = true;
                    if (filter != null) {
                        ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
                        // The candidate card is written to the node's "element" port inside a
                        // fresh scope so the filter graph can read it. ExitScope after evaluation
                        // drops that binding before the next candidate.
                        flow.EnterScope();
                        flow.setValue(elementPort, c);
                        result = filter.getValue<bool>(flow);
                        flow.ExitScope();
                    }
                    return result;
                }).Result;
            // Outputs are read from the returned event by the EDITOR_PARAM_NAME_FAITHDUEL_* keys
            // and written with flow.setValue directly, and the stored win flag becomes the return
            // value.
            flow.setValue(node.getOutputPort<ValueOutput>("selfCard"), outEvent.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_SELF_CARD));
            flow.setValue(node.getOutputPort<ValueOutput>("opponentCard"), outEvent.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_OPPONENT_CARD));
            return outEvent.getVar<bool>(EDITOR_PARAM_NAME_FAITHDUEL_WIN);
        }
        
        
        
        [EventNode(typeof(RevealDuelEventDefine))]
        [THHActionMethod(201012, "玩家", "信仰对决")] 
        [return: ActionNodeParam("是否胜利")]
        public static async Task<bool> faithduel(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("玩家")] Player player, 
            [ActionNodeParam("筛选条件")] NodeValueRef<bool> filter, 
            [ActionNodeParam("筛选卡牌", isOut : true)] Card element, 
            [ActionNodeParam("己方卡牌", isOut : true)] Card selfCard, 
            [ActionNodeParam("对方卡牌", isOut : true)] Card opponentCard,
            [ActionNodeParam("信仰对决事件", isOut : true)][NodeParamEventType(typeof(RevealDuelEventDefine))] EventArg outEvent)
        {
            // With no player, the three card/event outputs are cleared and the duel is reported as
            // lost.
            if (player == null) 
            {
                setOutParam(flow, node, "selfCard", null);
                setOutParam(flow, node, "opponentCard", null);
                setOutParam(flow, node, "outEvent", null);
                return false;
            }
            outEvent = await THHPlayer.revealDuel(player, game, 
                (c)=> {
                    bool result = true;
                    // The filter counts as unwired when its outputPort is null, and then every
                    // card passes.
                    if (filter.outputPort != null) {
                        ValueOutput elementPort = node.getOutputPort<ValueOutput>("element");
                        flow.EnterScope();
                        flow.setValue(elementPort, c);
                        // The lambda returns a plain bool, so the filter's task is waited on with
                        // .Result inside it.
                        result = filter.getValue(flow).Result;
                        flow.ExitScope();
                    }
                    return result;
                });
            // Both chosen cards and the win flag come from variables on the duel event, and the
            // event itself is also published for later nodes.
            setOutParam(flow, node, "selfCard", outEvent.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_SELF_CARD));
            setOutParam(flow, node, "opponentCard", outEvent.getVar<Card>(EDITOR_PARAM_NAME_FAITHDUEL_OPPONENT_CARD));
            setOutParam(flow, node, "outEvent", outEvent);
            return outEvent.getVar<bool>(EDITOR_PARAM_NAME_FAITHDUEL_WIN);
        }
        
        // PlayerLib
        // 获得双方玩家，先手在前
        [THHActionMethod(101020, "玩家", "获取所有玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player[] getAllPlayers(CardEngine game)
        {
            // Ordering is delegated entirely to THHGame.getSortedPlayers, and isOffensivePlayer
            // relies on the same order.
            return THHGame.getSortedPlayers(game);
        }
        
        [ObsoletedKeyMethod(101001, "玩家", "获取牌堆（过时）", "GetPile")]
        [Obsolete]
        [return: ActionNodeParam("牌堆")]
        public static Pile getPileObsolete([ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆名")] string pileName)
        {
            // Looks the pile up by a raw string. The newer getPile takes a PileName and returns
            // null for null inputs.
            return player.getPile(pileName);
        }
        
        [THHActionMethod(101017, "玩家", "获取牌堆")]
        [return: ActionNodeParam("牌堆")]
        public static Pile getPile([ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆名")] PileName pileName)
        {
            // A missing player or pile name gives null instead of a lookup.
            if (player == null || pileName == null) return null;
            return player.getPile(pileName);
        }
    

        [ObsoletedKeyMethod(-10, "玩家", "获取目标")]
        [Obsolete]
        [return: ActionNodeParam("目标卡牌")]
        public static Card getTarget(EventArg eventArg, [ActionNodeParam("目标名")] string targetName)
        {
            // Only the literal name "Target" is handled. It returns the first entry of the event's
            // target card array, and any other name throws NotSupportedException carrying that
            // name.
            if (targetName == "Target")
            {
                return eventArg.getVar<Card[]>("目标卡牌")[0];
            }
            else
            {
                throw new NotSupportedException(targetName);
            }
        }
        
        [THHActionMethod(101018, "玩家", "获取玩家的当前回合数")]
        [return: ActionNodeParam("回合数")]
        public static int getPlayerTurnCount([ActionNodeParam("玩家")] Player player)
        {
            // A null player reports turn 0.
            if (player == null) return 0;
            return THHPlayer.getTurnCount(player);
        }
        
        [THHActionMethod(101019, "玩家", "玩家是否是先手")]
        [return: ActionNodeParam("真值")]
        public static bool isOffensivePlayer(CardEngine game, [ActionNodeParam("玩家")] Player player)
        {
            if (game == null || player == null) return false;
            // The player is first when it equals the first entry of the sorted list. An empty list
            // gives null from FirstOrDefault, which never equals the non-null player, so the
            // result is false.
            return THHGame.getSortedPlayers(game).FirstOrDefault() == player;
        }
        
        [THHActionMethod(101021, "玩家", "获取疲劳层数")]
        [return: ActionNodeParam("疲劳层数")]
        public static int getFatigue([ActionNodeParam("玩家")] Player player)
        {
            if (player == null) return 0;
            return THHPlayer.getFatigue(player);
        }
        
        [THHActionMethod(201013, "玩家", "设置疲劳层数")]
        public static void setFatigue(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int value)
        {
            if (game == null || player == null) return;
            // The value is passed through as given, so any range rule is up to
            // THHPlayer.setFatigue.
            THHPlayer.setFatigue(player, game, value);
        }
        
        [THHActionMethod(201014, "玩家", "增加疲劳层数")]
        public static void addFatigue(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("数量")] int value)
        {
            if (game == null || player == null) return;
            // Read-then-set like addGem: fatigue 2 with value 1 sets 3.
            THHPlayer.setFatigue(player, game, THHPlayer.getFatigue(player) + value);
        }

        [THHActionMethod(201015, "玩家", "受到疲劳伤害")]
        public static async Task takeFatigueDamage(Flow flow, ActionNode node, CardEngine game, 
            [ActionNodeParam("玩家")] Player player, 
            [ActionNodeParam("疲劳事件", isOut : true)][NodeParamEventType(typeof(FatigueEventDefine))] EventArg outEvent)
        {
            // Both game and player must be present. Otherwise no fatigue is applied and outEvent
            // is cleared.
            if (game == null || player == null) { setOutParam(flow, node, "outEvent", null); return; }
            // The fatigue event returned by THHPlayer.fatigue is what downstream nodes receive as
            // outEvent.
            outEvent = await THHPlayer.fatigue(player, game);
            setOutParam(flow, node, "outEvent", outEvent);
        }
        
        // CardLib
        // 获得牌堆中的牌
        
        [ObsoletedKeyMethod(105002, "牌堆", "获取牌堆中的牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card[] getCardsInPile([ActionNodeParam("牌堆")] Pile pile)
        {
            // No cast is written, so returning the pile as Card[] relies on a user-defined
            // implicit conversion on Pile.
            return pile;
        }
        
        // 获取牌库中满足条件的卡牌
        [ObsoletedKeyMethod(-6, "牌堆", "获取牌库中满足条件的卡牌")]
        [Obsolete]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> getCardsInDeckWithCondition(CardEngine game, Card card, Flow flow, ActionNode node, [ActionNodeParam("条件")] ControlInput condition)
        {
            return null;
        }
        
        // 过滤出符合特定条件的卡牌
        [ObsoletedKeyMethod(-7, "牌堆", "过滤满足条件的卡牌")]
        [Obsolete]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> getCardsWithCondition(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("卡牌")] Card[] cards, 
            [ActionNodeParam("条件")] ControlInput condition, 
            [ActionNodeParam("被过滤的卡牌", isOut : true)] Card filteringCard) 
        {
            // A null card array yields null, not an empty array.
            if(cards == null) return null;
            // Matches are collected in input order: for cards A, B, C where only B passes, the
            // result is [B].
            List<Card> foundCards = new List<Card>();
            for (int i = 0; i < cards.Length; i++)
            {
                // Each card gets its own scope so its binding on the condition's "Card" port is
                // discarded after its test.
                flow.EnterScope();
                var cardVar = condition.getPort("Card");
                flow.setValue(cardVar, cards[i]);
                Debug.Log("condition get value");
                // The condition is evaluated after the card is bound; true keeps the card.
                if (condition.getValue<bool>(flow))
                {
                    foundCards.Add(cards[i]);
                }
                flow.ExitScope();
            }
            return foundCards.ToArray();
        }
        
        
        [ObsoletedKeyMethod(-5, "牌堆", "获取卡牌数量")]
        [Obsolete]
        [return: ActionNodeParam("数量")]
        public static int getCardsCount([ActionNodeParam("卡牌")] Card[] cards)
        {
            // A null array counts as 0. For an array, Count() gives the same number as Length.
            if (cards == null) return 0;
            return cards.Count();
        }
        
        [Obsolete][ObsoletedKeyMethod(105001, "牌堆", "卡牌所在牌堆判断（过时）")]
        [return: ActionNodeParam("值")]
        public static bool checkCardPileObsolete([ActionNodeParam("卡牌")] Card card, [ActionNodeParam("牌堆")] string pileName)
        {
            // A null card or a card outside any pile yields a null name, which only matches a null
            // pileName.
            return card?.pile?.name == pileName;
        }
        
        [THHActionMethod(105005, "牌堆", "卡牌所在牌堆判断")]
        [return: ActionNodeParam("值")]
        public static bool checkCardPile([ActionNodeParam("卡牌")] Card card, [ActionNodeParam("牌堆名")] PileName pileName)
        {
            // Same null-propagating chain as the string version, compared against a PileName.
            return card?.pile?.name == pileName;
        }
        
        
        [ObsoletedKeyMethod(-13, "牌堆", "玩家牌堆是否发生改变")]
        [Obsolete]
        [return: ActionNodeParam("是否已改变")]
        public static bool isPlayerPileChanged(EventArg moveCardEvent, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("牌堆名")] string pileName)
        {
            // Both ends of the move event are read from its variables under the from-pile and
            // to-pile keys.
            Pile fromPile = moveCardEvent.getVar<Pile>(EDITOR_PARAM_NAME_FROM_PILE);
            Pile toPile = moveCardEvent.getVar<Pile>(EDITOR_PARAM_NAME_TO_PILE);

            // True when either end is the named pile of this player, so cards moving into it and
            // cards moving out of it both count.
            return (fromPile.owner == player && fromPile.name == pileName) ||
                   (toPile.owner == player && toPile.name == pileName);
        }
        
        [THHActionMethod(105003, "牌堆", "获取牌堆名")]
        [return: ActionNodeParam("牌堆名")]
        public static string getPileName([ActionNodeParam("牌堆")] Pile pile)
        {
            // Null pile gives a null name.
            return pile?.name;
        }
        
        [THHActionMethod(105004, "牌堆", "获取牌堆所属玩家")]
        [return: ActionNodeParam("玩家")]
        public static Player getOwnerOfPile(CardEngine game, [ActionNodeParam("牌堆")] Pile pile)
        {
            // Null pile gives a null owner; the game parameter is not used.
            return pile?.owner;
        }

        
        
        // 返回自身增益
        [ObsoletedKeyMethod(106001, "增益", "该增益")]
        [return: ActionNodeParam("增益")]
        public static Buff thisBuff(Buff buff)
        {
            // Hands back the buff the node was given, unchanged.
            return buff;
        }

        // 添加增益
        [EventNode(typeof(MassAddBuffEventDefine))]
        [ObsoletedKeyMethod(206001, "增益", "添加增益")]
        [return: ActionNodeParam("增益")]
        public static async Task<Buff[]> addBuff(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("卡牌")] Card[] cards, 
            [ActionNodeParam("增益定义")] BuffDefine buffDefine, 
            [ActionNodeParam("群体添加增益事件", isOut : true)][NodeParamEventType(typeof(MassAddBuffEventDefine))] EventArg outEvent)
        {
            // With no cards or no define, an empty array is returned rather than null, and
            // outEvent is cleared.
            if (cards == null || buffDefine == null) { setOutParam(flow, node, "outEvent", null); return Array.Empty<Buff>(); }
            // One call adds the buff to every card in the array.
            outEvent = await THHCard.addBuffs(cards, game, buffDefine);
            setOutParam(flow, node, "outEvent", outEvent);
            // The created buffs are read back from the mass-add event's variables instead of being
            // built here.
            return outEvent.getVar<Buff[]>("增益");
        }
        
        
        // 移除增益
        [EventNode(typeof(RemoveBuffEventDefine))]
        [ObsoletedKeyMethod(206002, "增益", "移除增益")]
        [return: ActionNodeParam("增益是否移除")]
        public static async Task<bool> removeBuff(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("卡牌")] Card card, 
            [ActionNodeParam("增益")] Buff buff, 
            [ActionNodeParam("移除增益事件", isOut : true)][NodeParamEventType(typeof(RemoveBuffEventDefine))] EventArg outEvent)
        {
            // Missing card or buff means nothing is removed, and the node reports false.
            if (card == null || buff == null) { setOutParam(flow, node, "outEvent", null); return false; }
            outEvent = await THHCard.removeBuff(card, game, buff);
            setOutParam(flow, node, "outEvent", outEvent);
            // A null event from THHCard.removeBuff is treated the same as a failed removal.
            return outEvent?.getVar<bool>("是否成功") ?? false;
        }
        
        // 卡牌是否具有相应增益
        [ObsoletedKeyMethod(106003, "增益", "是否具有增益")]
        [return: ActionNodeParam("值")]
        public static bool hasBuff([ActionNodeParam("卡牌")] Card card, [ActionNodeParam("增益定义")] BuffDefine buffDefine)
        {
            if (card == null || buffDefine == null) return false;
            // Checked by define, so any buff created from that define counts.
            return card.hasBuff(buffDefine);
        }
        
        // 设置增益属性
        [EventNode(typeof(BuffPropertyChangeEventDefine))]
        [ObsoletedKeyMethod(206003, "增益", "设置增益属性")] 
        public static async Task setBuffProp(CardEngine game, Flow flow, ActionNode node, 
            [ActionNodeParam("增益")] Buff[] buffs, 
            [ActionNodeParam("属性名称")] string propName, 
            [ActionNodeParam("值")] Object value, 
            [ActionNodeParam("增益属性更改事件", isOut : true)][NodeParamEventType(typeof(BuffPropertyChangeEventDefine))] EventArg[] outEvent)
        {
            // A null array publishes a null event list and changes nothing.
            if (buffs == null) { setOutParam(flow, node, "outEvent", null); return; }
            List<EventArg> outList = new List<EventArg>();
            for (int i = 0; i < buffs.Length; i++)
            {
                // Null entries are skipped, so the event array can be shorter than buffs. Each
                // setProp is awaited before the next one starts, so property changes happen in
                // array order.
                if (buffs[i] != null) outList.Add(await THHBuff.setProp(buffs[i], game, propName, value));
            }

            // One event per non-null buff is published as an array on outEvent.
            outEvent = outList.ToArray();
            setOutParam(flow, node, "outEvent", outEvent);
        }
        
        // 获取增益属性
        [ObsoletedKeyMethod(106004, "增益", "获取增益属性")]
        [return: ActionNodeParam("值")]
        public static object getBuffProp([ActionNodeParam("增益")] Buff buff, [ActionNodeParam("属性名称")] string propName)
        {
            if (buff == null) return null;
            // Properties are looked up by name on the buff; a null buff yields null.
            return buff.getProp(propName);
        }
        
        [THHActionMethod(106005, "增益", "获取单个增益的定义")]
        [return: ActionNodeParam("增益定义")]
        public static BuffDefine getDefineOfBuff(CardEngine game, [ActionNodeParam("增益")] Buff buff)
        {
            if (buff == null) return null;
            // A null buff gives a null define.
            return buff.define;
        }
        
        [THHActionMethod(106006, "增益", "获取卡牌上的所有增益")]
        [return: ActionNodeParam("增益")]
        public static Buff[] getAllBuffsOnCard([ActionNodeParam("卡牌")] Card card)
        {
            if (card == null) return null;
            // A null card gives null rather than an empty array.
            return card.getBuffs();
        }
    }
}
