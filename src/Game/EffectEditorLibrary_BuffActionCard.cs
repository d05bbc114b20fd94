/*
 * Graph-node functions for a card-game effect editor that toggle buff property visibility, move
 * cards between zones, test card type and keywords, create token cards, clone cards and read or
 * write card properties. Most async nodes take the running Flow and ActionNode and publish the
 * engine event they produce through setOutParam under the name of their outEvent parameter. On
 * every early exit they publish null, so downstream nodes never read an event from an earlier run.
 * The move nodes return the array held in the event's "移动的卡牌" variable, falling back to an empty
 * array when the event is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SPIAN;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using System.Threading.Tasks;
using BJSYGameCore;
using TouhouCardEngine;
using TouhouHeartstone;
using TouhouHeartstone.View;
using TouhouHeartstone.View.CardView.Effect;
using TouhouHeartstone.Effect.CardView;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone.Effect.BuffView;
using TouhouHeartstone.Effect.ShowAndCloseAvatar;
using DG.Tweening;
using Framework;
using System.Net.Http;
using System.Xml.XPath;
using TouhouCardEngine.Shared;
using UnityEngine.UIElements;
using AnimationState = Spine.AnimationState;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        #region Buff

        /// <summary>
        /// Sets a property's visibility for one player on many buffs and publishes one event per
        /// non-null buff. The buff API records invisibility, so the requested visible flag is
        /// negated before the call. For example, three buffs with one null entry give an event
        /// array of length two.
        /// </summary>
        [EventNode(typeof(ChangeBuffPropVisibilityEventDefine))]
        [THHActionMethod(206004, "增益","设置增益属性可见性")]
        [return: ActionNodeParam("增益", outParam: false)]
        public static async Task setBuffPropVisibility(Flow flow, ActionNode node, CardEngine game, [ActionNodeParam("增益")] Buff[] buffs, [ActionNodeParam("属性名称")] string propName, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("可见")] bool visible, [ActionNodeParam("增益属性可见性更改事件", eventOutParam: true)][NodeParamEventType(typeof(ChangeBuffPropVisibilityEventDefine))]EventArg[] outEvent)
        {
            // Any missing input publishes null and touches no buff. An empty buffs array passes
            // this check and publishes an empty event array, not null.
            if (buffs == null || player == null || propName == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return;
            }

            List<EventArg> eventArgs = new List<EventArg>();
            // Each call is awaited before the next starts, so the events come out in the same
            // order as the buffs, with null entries skipped.
            foreach (var buff in buffs)
                if (buff != null) 
                    eventArgs.Add(await buff.setPropInvisibleTo(game, propName, player, !visible));

            // Assigning to the parameter only builds the local value, because the parameter is
            // passed by value; downstream nodes see the array only through the setOutParam call
            // that follows.
            outEvent = eventArgs.ToArray();
            setOutParam(flow, node, nameof(outEvent), outEvent);
        }
        
        /// <summary>
        /// Reports visibility as the negation of isPropInvisibleTo. If any input is null it returns
        /// false, so a missing buff, player or name reads as not visible.
        /// </summary>
        [THHActionMethod(106007, "增益", "增益属性是否可见")]
        [return: ActionNodeParam("可见")]
        public static bool isBuffPropVisibleTo([ActionNodeParam("增益")] Buff buff, [ActionNodeParam("属性名称")]string propName, [ActionNodeParam("玩家")]Player player)
        {
            if (buff == null || player == null || propName == null) return false;
            return !buff.isPropInvisibleTo(propName, player);
        }

        #endregion

        #region 行动

        /// <summary>
        /// Draws one card for the player and exposes both the draw and burn events as out
        /// parameters.
        /// </summary>
        [EventNode(typeof(DrawEventDefine), typeof(BurnEventDefine))]
        [ObsoletedKeyMethod(210001, "行动", "简单抽牌")]
        [return: ActionNodeParam("抽到的卡")]
        public static Card simpleDrawCard(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("抽牌事件")][NodeParamEventType(typeof(DrawEventDefine))] out EventArg outEventDraw, [ActionNodeParam("爆牌事件")][NodeParamEventType(typeof(BurnEventDefine))] out EventArg outEventBurn)
        {
            // Both out parameters must be assigned before any return, which is why they are
            // cleared ahead of the null-player check.
            outEventDraw = null;
            outEventBurn = null;
            if (player == null)
                return null;
            THHPlayer.draw(player, game, out outEventDraw, out outEventBurn);
            // The drawn card is the "卡牌" variable of the draw event; if THHPlayer.draw leaves that
            // event null, the result is null.
            return outEventDraw?.getVar<Card>("卡牌");
        }

        /// <summary>
        /// Moves the cards onto the player's field as one mass event.
        /// </summary>
        [EventNode(typeof(MassEnterFieldEventDefine))]
        [ObsoletedKeyMethod(210002, "行动", "卡牌置入战场")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> moveToField(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("移动的卡牌")] Card[] cards, [ActionNodeParam("群体入场事件", eventOutParam: true)][NodeParamEventType(typeof(MassEnterFieldEventDefine))]EventArg outEvent)
        {
            // With no cards, an empty array is returned rather than null, so callers can always
            // iterate the result.
            if (cards == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return Array.Empty<Card>();
            }

            // With no player, the input cards come back unchanged and unmoved, while the published
            // event is null.
            if (player == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return cards;
            }
            
            outEvent = await THHCard.moveToField(cards, game, player);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            // The result is what the event reports as moved, which may differ from the input
            // array; a null event yields an empty array.
            return outEvent?.getVar<Card[]>("移动的卡牌") ?? Array.Empty<Card>();
        }
        
        /// <summary>
        /// Returns the cards to the player's hand. It follows the same guards and result rules as
        /// moveToField, using THHCard.returnToHand.
        /// </summary>
        [EventNode(typeof(MassReturnHandEventDefine))]
        [ObsoletedKeyMethod(210003, "行动", "卡牌移回手牌")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> moveToHand(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("移动的卡牌")] Card[] cards, [ActionNodeParam("群体进入手牌事件", eventOutParam: true)][NodeParamEventType(typeof(MassReturnHandEventDefine))]EventArg outEvent)
        {
            if (cards == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return Array.Empty<Card>();
            }

            if (player == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return cards;
            }

            outEvent = await THHCard.returnToHand(cards, game, player);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return outEvent?.getVar<Card[]>("移动的卡牌") ?? Array.Empty<Card>();
        }
        
        /// <summary>
        /// Shuffles the cards into the player's deck. The top flag is passed through to
        /// THHCard.moveToDeck, which decides placement.
        /// </summary>
        [EventNode(typeof(MassShuffleToDeckEventDefine))]
        [ObsoletedKeyMethod(210004, "行动", "卡牌洗入牌库")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> moveToDeck(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("移动的卡牌")] Card[] cards, [ActionNodeParam("是否置于牌库顶")] bool top, [ActionNodeParam("群体洗入牌库事件", eventOutParam: true)][NodeParamEventType(typeof(MassShuffleToDeckEventDefine))]EventArg outEvent)
        {
            if (cards == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return Array.Empty<Card>();
            }
            if (player == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return cards;
            }
            // Only this move node forwards an extra placement argument; the rest of the flow
            // matches the other move nodes.
            outEvent = await THHCard.moveToDeck(cards, game, player, top);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return outEvent?.getVar<Card[]>("移动的卡牌") ?? Array.Empty<Card>();
        }
        
        /// <summary>
        /// Sends the cards to the player's graveyard. It declares the generic
        /// MassMoveCardEventDefine, the same event type as moveToWARP.
        /// </summary>
        [EventNode(typeof(MassMoveCardEventDefine))]
        [ObsoletedKeyMethod(210005, "行动", "卡牌置入墓地")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> moveToGrave(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("移动的卡牌")] Card[] cards, [ActionNodeParam("群体移动卡牌事件", eventOutParam: true)][NodeParamEventType(typeof(MassMoveCardEventDefine))]EventArg outEvent)
        {
            if (cards == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return Array.Empty<Card>();
            }

            if (player == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return cards;
            }
            
            outEvent = await THHCard.moveToGrave(cards, game,player);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return outEvent?.getVar<Card[]>("移动的卡牌") ?? Array.Empty<Card>();

        }
        
        /// <summary>
        /// Places the cards in the player's delay zone through THHCard.moveToHead, with the same
        /// null handling as the other move nodes.
        /// </summary>
        [EventNode(typeof(MassMoveToHeadEventDefine))]
        [ObsoletedKeyMethod(210006, "行动", "卡牌置入延迟区")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> moveToHead(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("移动的卡牌")] Card[] cards, [ActionNodeParam("群体置入延迟区事件", eventOutParam: true)][NodeParamEventType(typeof(MassMoveToHeadEventDefine))]EventArg outEvent)
        {
            if (cards == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return Array.Empty<Card>();
            }
            if (player == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return cards;
            }
            outEvent = await THHCard.moveToHead(cards, game, player);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return outEvent?.getVar<Card[]>("移动的卡牌") ?? Array.Empty<Card>();
        }
        
        /// <summary>
        /// Equips a single card and returns the equip event directly instead of publishing it
        /// through setOutParam. The card's current pile is passed as the source.
        /// </summary>
        [EventNode(typeof(EquipItemEventDefine))]
        [ObsoletedKeyMethod(210007, "行动", "卡牌装备到道具栏")]
        [return: ActionNodeParam("装备事件")]
        [return: NodeParamEventType(typeof(EquipItemEventDefine))]
        public static async Task<EventArg> moveToItem(CardEngine game, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("移动的卡牌")] Card card)
        {
            // A missing card or player yields a null event without calling the engine.
            if (card == null)
                return null;
            if (player == null)
                return null;
            return await THHPlayer.equip(player, game, card.pile, card);
        }
        
        /// <summary>
        /// Moves the cards to the player's staging area via THHCard.moveToWarp, with the same
        /// guards and result rules as the other move nodes.
        /// </summary>
        [EventNode(typeof(MassMoveCardEventDefine))]
        [ObsoletedKeyMethod(210008, "行动", "卡牌移动到暂存区")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card[]> moveToWARP(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("移动的卡牌")] Card[] cards, [ActionNodeParam("群体移动卡牌事件", eventOutParam: true)][NodeParamEventType(typeof(MassMoveCardEventDefine))]EventArg outEvent)
        {
            if (cards == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return Array.Empty<Card>();
            }
            if (player == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return cards;
            }
            outEvent = await THHCard.moveToWarp(cards, game,player);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return outEvent?.getVar<Card[]>("移动的卡牌") ?? Array.Empty<Card>();
        }

        #endregion

        #region 卡牌

        /// <summary>
        /// Older type test driven by a selector enum. Any select value not listed in the switch,
        /// including ones added later, falls through to the item check.
        /// </summary>
        [Obsolete]
        [ObsoletedKeyMethod(102002, "卡牌", "卡牌类型判断")]
        [return: ActionNodeParam("真值")]
        public static bool IsCardOfTypeObsolete([ActionNodeParam("卡牌")]Card card, [ActionNodeParam("卡牌类型", clearIfNull:true)]CardDefineSelect select)
        {
            if (card == null)
                return false;
            switch (select)
            {
                case CardDefineSelect.Spell: 
                    return THHCard.isSpell(card);
                case CardDefineSelect.Servant: 
                    return THHCard.isServant(card);
                case CardDefineSelect.Master: 
                    return THHCard.isMaster(card);
                case CardDefineSelect.Skill: 
                    return THHCard.isSkill(card);
            }
            return THHCard.isItem(card);
        }

        [THHActionMethod(102032, "卡牌", "卡牌类型判断")]
        [return: ActionNodeParam("真值")]
        public static bool IsCardOfType([ActionNodeParam("卡牌")]Card card, [ActionNodeParam("卡牌类型")]CardType type)
        {
            // A null CardType returns false rather than matching anything.
            if (card == null || type == null)
                return false;
            // Compares the card definition's type against the wrapped value of the CardType node
            // parameter.
            return card.define.type == type.value;
        }

        /// <summary>
        /// Keyword test that delegates to THHCard.hasKeyword with the game, so the engine decides
        /// how the keyword is resolved.
        /// </summary>
        [ObsoletedKeyMethod(102003, "卡牌", "卡牌关键词判断")]
        [return: ActionNodeParam("真值")]
        public static bool IsKeywords(CardEngine game, [ActionNodeParam("卡牌")]Card card, [ActionNodeParam("关键词")]KeywordName select)
        {
            if (card == null)
                return false;
            return THHCard.hasKeyword(card, game, select);
        }

        [ObsoletedKeyMethod(-9, "卡牌", "获取随机卡牌")]
        [Obsolete]
        [return: ActionNodeParam("卡牌")]
        public static Card getRandomCard(CardEngine game, [ActionNodeParam("卡牌")] Card[] cards)
        {
            // A null array returns null; choosing among the elements is done by the random
            // extension using the game instance.
            if (cards == null)
                return null;
            return cards.random(game);
        }
        
        /// <summary>
        /// Creates a token from the definition on the player's field. The resulting card is read
        /// from the enter-field event's "卡牌" variable, so it is null if no event comes back.
        /// </summary>
        [EventNode(typeof(EnterFieldEventDefine))]
        [ObsoletedKeyMethod(202003, "卡牌", "创建衍生卡并置入战场")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> createTokenCardToField(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌定义")]CardDefine cardDefine, [ActionNodeParam("入场事件", eventOutParam: true)][NodeParamEventType(typeof(EnterFieldEventDefine))]EventArg outEvent)
        {
            if (player == null || cardDefine == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return null;
            }

            outEvent = await THHPlayer.createToken(player, game, cardDefine);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return outEvent?.getVar<Card>("卡牌");

        }
        
        [EventNode(typeof(MoveCardEventDefine))]
        [ObsoletedKeyMethod(202004, "卡牌", "创建衍生卡并置入手牌")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> createTokenCardToHand(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌定义")]CardDefine cardDefine, [ActionNodeParam("卡牌移动事件", eventOutParam: true)][NodeParamEventType(typeof(MoveCardEventDefine))]EventArg outEvent)
        {
            // The hand-full check runs before the card is created, so a full hand creates no card
            // and returns null.
            if (player == null || cardDefine == null || THHPlayer.getHand(player).isFull)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return null;
            }

            // The card is created first and then added to the hand; the created card is returned
            // whatever the add event contains.
            var card = game.createCard(cardDefine);
            outEvent = await THHPile.add(THHPlayer.getHand(player), game, card);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return card;
        }
        
        [EventNode(typeof(MoveCardEventDefine))]
        [ObsoletedKeyMethod(202005, "卡牌", "创建衍生卡并洗入牌库")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> createTokenCardShuffleToDeck(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌定义")]CardDefine cardDefine, [ActionNodeParam("卡牌移动事件", eventOutParam: true)][NodeParamEventType(typeof(MoveCardEventDefine))]EventArg outEvent)
        {
            if (player == null || cardDefine == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return null;
            }

            var card = game.createCard(cardDefine);
            // The insert index comes from game.randomInt(0, deck count). With an empty deck both
            // bounds are 0, so the card goes in at index 0.
            outEvent = await THHPile.insert(THHPlayer.getDeck(player), game, card, game.randomInt(0, THHPlayer.getDeck(player).count));
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return card;
        }
        
        [EventNode(typeof(EquipItemEventDefine))]
        [ObsoletedKeyMethod(202006, "卡牌", "创建衍生卡并装备到道具栏")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> createTokenCardEquipToItem(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌定义")]CardDefine cardDefine, [ActionNodeParam("装备事件", eventOutParam: true)][NodeParamEventType(typeof(EquipItemEventDefine))]EventArg outEvent)
        {
            if (player == null || cardDefine == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return null;
            }

            var card = game.createCard(cardDefine);
            // The source pile is null because the newly created card is not yet in any pile.
            outEvent = await THHPlayer.equip(player, game, null, card);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return card;
        }
        
        [EventNode(typeof(MoveCardEventDefine))]
        [ObsoletedKeyMethod(202045, "卡牌", "创建衍生卡并置入延迟区")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> createTokenCardToHead(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("玩家")] Player player, [ActionNodeParam("卡牌定义")]CardDefine cardDefine, [ActionNodeParam("卡牌移动事件", eventOutParam: true)][NodeParamEventType(typeof(MoveCardEventDefine))]EventArg outEvent)
        {
            if (player == null || cardDefine == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return null;
            }
            // Uses the single-card form of moveToHead and reads the card back from the event's
            // "卡牌" variable.
            outEvent = await THHCard.moveToHead(game.createCard(cardDefine), game, player);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return outEvent?.getVar<Card>("卡牌");
        }
        
        [EventNode(typeof(MoveCardEventDefine))]
        [ObsoletedKeyMethod(202046, "卡牌", "创建衍生卡并置入牌堆")]
        [return: ActionNodeParam("卡牌")]
        public static async Task<Card> createTokenCardToPile(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("卡牌定义")]CardDefine cardDefine, [ActionNodeParam("牌堆")]Pile pile, [ActionNodeParam("卡牌移动事件", eventOutParam: true)][NodeParamEventType(typeof(MoveCardEventDefine))]EventArg outEvent, [ActionNodeParam("位置")]int position = -1)
        {
            // Only a missing definition stops creation; the pile check comes after the card
            // already exists.
            if (cardDefine == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return null;
            }

            // A null pile still returns this new card, unplaced, while the published event is
            // null.
            var newCard = game.createCard(cardDefine);
            if (pile == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return newCard;
            }
            // Moves the new card from no pile into the target pile. The position, -1 by default,
            // is passed through unchanged for THHCard.moveCardFromPileToPile to interpret.
            outEvent = await THHCard.moveCardFromPileToPile(newCard, game, null, pile, position);
            setOutParam(flow, node, nameof(outEvent), outEvent);
            return newCard;
        }
        
        [EventNode(typeof(MoveCardEventDefine), typeof(SetCardPropEventDefine), typeof(AddBuffEventDefine))]
        [THHActionMethod(202044, "卡牌", "复制卡牌")]
        [return: ActionNodeParam("卡牌")]
        public static Task<Card> cloneCard(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("目标牌堆")] Pile targetPile, [ActionNodeParam("位置")] int position = -1)
        {
            // Copying the card and placing it into targetPile at position are handled by
            // THHCard.cloneCardTo, whose task is returned as is.
            if (card == null)
                return null;
            return THHCard.cloneCardTo(card, game, targetPile, position);
        }

        [ObsoletedKeyMethod(102001, "卡牌", "这张卡牌")]
        [return: ActionNodeParam("卡牌")]
        public static Card thisCard(Card card)
        {
            // Identity node that returns the card it receives, so a graph can reference the card
            // that owns the effect.
            return card;
        }

        [THHActionMethod(102027, "卡牌", "获取卡牌属性")]
        [return: ActionNodeParam("值")]
        public static object getCardProp(CardEngine game, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("属性名称")] CardPropertyGetterName propName)
        {
            // The null-conditional returns null for a missing card; otherwise the card resolves
            // the named property against the game.
            return card?.getProp(game, propName);
        }

        [EventNode(typeof(SetCardPropEventDefine))]
        [THHActionMethod(202037, "卡牌", "设置卡牌属性")]
        [return: ActionNodeParam("属性更改事件")]
        public static async Task setCardProp(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("卡牌")] Card card, [ActionNodeParam("属性名称")] CardPropertySetterName propName,[ActionNodeParam("值")] object value, [ActionNodeParam("卡牌属性更改事件", eventOutParam: true)][NodeParamEventType(typeof(SetCardPropEventDefine))] EventArg outEvent)
        {
            if (card == null)
            {
                setOutParam(flow, node, nameof(outEvent), null);
                return;
            }

            // THHCard.setProp performs the change and returns the property-change event, which is
            // then published to the flow.
            outEvent = await THHCard.setProp(card, game, propName, value);
            setOutParam(flow, node, nameof(outEvent), outEvent);
        }

        /// <summary>
        /// Returns the selected property name as a string through CardPropertyGetterName's
        /// conversion to string, with no card involved.
        /// </summary>
        [THHActionMethod(102035, "卡牌", "获取卡牌属性名")]
        [return: ActionNodeParam("值")]
        public static string getCardPropName([ActionNodeParam("属性名称", clearIfNull:true)] CardPropertyGetterName propName) => propName;
        #endregion
    }
}
