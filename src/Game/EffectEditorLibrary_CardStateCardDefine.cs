/*
 * Static methods meant to be called from an effect editor as action nodes. The attributes give
 * each method a numeric key, a category label and labels for its parameters and return value. Each
 * method checks its inputs for null and returns a neutral value when they are missing: false, 0,
 * null or an empty array. Otherwise it hands the work to THHGame, THHCard, CardDefineHelper,
 * EffectHelper, CATEGORY or the card and engine objects themselves. The methods that raise events
 * publish them with setOutParam under the name "outEvent", and they do this on both the normal
 * path and the early-exit path. The methods keep no state between calls.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;

namespace Game
{
    public static partial class EffectEditorLibrary
    {
        /// <summary>
        /// Reveals one card through THHGame.Reveal, passing true as its third argument, and
        /// publishes the returned event as the node's "outEvent" output. Assigning to the outEvent
        /// parameter alone would not reach the graph, because it is a by-value parameter, so
        /// setOutParam is what actually exposes the result. If the card is null, the output is set
        /// to null so the downstream nodes still see a defined value.
        /// </summary>
        [EventNode(typeof(RevealEventDefine))]
        [ObsoletedKeyMethod(202027, "卡牌", "揭示卡牌")]
        public static async Task revealCard(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("卡牌", false, false, false)] Card card, [ActionNodeParam("揭示事件", false, false, true), NodeParamEventType(typeof(RevealEventDefine))] EventArg outEvent)
        {
            if (card == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            outEvent = await THHGame.Reveal(game, card, true);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// Moves control of a card to a player through THHCard.takeControl and publishes the move
        /// event as "outEvent". The default position of -1 is passed through unchanged, and its
        /// meaning is decided by THHCard.takeControl. If either the card or the player is null,
        /// nothing moves and the output is set to null. The Task has no result, even though the
        /// attribute on the return value labels it as a card.
        /// </summary>
        [EventNode(typeof(MoveCardEventDefine), typeof(SetCardPropEventDefine))]
        [ObsoletedKeyMethod(202028, "卡牌", "获得控制权")]
        [return: ActionNodeParam("卡牌", false, false, false)]
        public static async Task
            takeControl(
                CardEngine game, Flow flow, ActionNode node,
                [ActionNodeParam("玩家", false, false, false)] Player player,
                [ActionNodeParam("移动的卡牌", false, false, false)] Card card,
                [ActionNodeParam("卡牌移动事件", false, false, true), NodeParamEventType(typeof(MoveCardEventDefine))] EventArg outEvent,
                [ActionNodeParam("位置", false, false, false)] int position = -1)
        {
            if (card == null || player == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            outEvent = await THHCard.takeControl(card, game, player, position);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// A null card counts as not charged. Any other card is answered by THHCard.isCharged
        /// against the given game.
        /// </summary>
        [ObsoletedKeyMethod(102025, "卡牌", "是否已蓄力")]
        [return: ActionNodeParam("已蓄力", false, false, false)]
        public static bool isCharged(CardEngine game, [ActionNodeParam("卡牌", false, false, false)] Card card)
        {
            if (card == null)
            {
                return false;
            }
            return THHCard.isCharged(card, game);
        }

        /// <summary>
        /// A null card reports level 0, which is the same value as the false answer from isCharged
        /// above. Other cards are read through THHCard.getChargedLevel.
        /// </summary>
        [ObsoletedKeyMethod(102026, "卡牌", "获取蓄力层数")]
        [return: ActionNodeParam("蓄力层数", false, false, false)]
        public static int getChargedLevel(CardEngine game, [ActionNodeParam("卡牌", false, false, false)] Card card)
        {
            if (card == null)
            {
                return 0;
            }
            return THHCard.getChargedLevel(card, game);
        }

        /// <summary>
        /// Sets a card's charge level through THHCard.setChargeLevel and publishes the resulting
        /// event as "outEvent". The level is passed through without any range check, so any limits
        /// are applied in THHCard. A null card skips the call and publishes null.
        /// </summary>
        [EventNode(typeof(BeChargedEventDefine))]
        [ObsoletedKeyMethod(202033, "卡牌", "设置蓄力层数")]
        public static async Task setChargedLevel(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("卡牌", false, false, false)] Card card, [ActionNodeParam("蓄力层数", false, false, false)] int level, [ActionNodeParam("蓄力事件", false, false, true), NodeParamEventType(typeof(BeChargedEventDefine))] EventArg outEvent)
        {
            if (card == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            outEvent = await THHCard.setChargeLevel(card, game, level);
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// Changes, for every non-null card in the array, whether the named property is visible to
        /// the given player, and collects one event per card. The card API works in terms of
        /// invisibility, so the flag is inverted: visible=true is sent as invisible=false. The
        /// awaits run one after another in array order. Null entries are skipped, so {a, null, b}
        /// produces a two-event array. A null array, player or property name publishes null instead
        /// of an empty array.
        /// </summary>
        [EventNode(typeof(ChangeCardPropVisibilityEventDefine))]
        [THHActionMethod(202048, "卡牌", "设置卡牌属性可见性")]
        [return: ActionNodeParam("卡牌", false, false, false)]
        public static async Task setCardPropVisibility(Flow flow, ActionNode node, CardEngine game, [ActionNodeParam("卡牌", false, false, false)] Card[] cards, [ActionNodeParam("属性名称", false, false, false)] string propName, [ActionNodeParam("玩家", false, false, false)] Player player, [ActionNodeParam("可见", false, false, false)] bool visible, [ActionNodeParam("卡牌属性可见性更改事件", false, false, true), NodeParamEventType(typeof(ChangeCardPropVisibilityEventDefine))] EventArg[] outEvent)
        {
            if (cards == null || player == null || propName == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            var list = new List<EventArg>();
            foreach (var card in cards)
            {
                if (card != null)
                {
                    list.Add(await card.setPropInvisibleTo(game, propName, player, !visible));
                }
            }
            outEvent = list.ToArray();
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// Mirrors setCardPropVisibility by negating card.isPropInvisibleTo. A missing card, player
        /// or property name answers false (not visible), not true.
        /// </summary>
        [THHActionMethod(106030, "卡牌", "卡牌属性是否可见")]
        [return: ActionNodeParam("可见", false, false, false)]
        public static bool isCardPropVisibleTo([ActionNodeParam("卡牌", false, false, false)] Card card, [ActionNodeParam("属性名称", false, false, false)] string propName, [ActionNodeParam("玩家", false, false, false)] Player player)
        {
            if (card == null || player == null || propName == null)
            {
                return false;
            }
            return !card.isPropInvisibleTo(propName, player);
        }

        /// <summary>
        /// Works like setCardPropVisibility, but for the whole card. Here the flag is passed to
        /// setCardVisibleTo without inversion, because that method takes a "visible" value
        /// directly. Each non-null card adds one event in array order, and a null array or player
        /// publishes null.
        /// </summary>
        [EventNode(typeof(ChangeCardVisibilityEventDefine))]
        [THHActionMethod(202049, "卡牌", "设置卡牌可见性")]
        [return: ActionNodeParam("卡牌", false, false, false)]
        public static async Task setCardVisibility(Flow flow, ActionNode node, CardEngine game, [ActionNodeParam("卡牌", false, false, false)] Card[] cards, [ActionNodeParam("玩家", false, false, false)] Player player, [ActionNodeParam("可见", false, false, false)] bool visible, [ActionNodeParam("卡牌可见性更改事件", false, false, true), NodeParamEventType(typeof(ChangeCardVisibilityEventDefine))] EventArg[] outEvent)
        {
            if (cards == null || player == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return;
            }
            var list = new List<EventArg>();
            foreach (var card in cards)
            {
                if (card != null)
                {
                    list.Add(await card.setCardVisibleTo(game, player, visible));
                }
            }
            outEvent = list.ToArray();
            setOutParam(flow, node, "outEvent", outEvent);
        }

        /// <summary>
        /// Returns false when the card or the player is missing. Otherwise the check is done
        /// entirely by card.isCardVisibleTo.
        /// </summary>
        [THHActionMethod(106031, "卡牌", "卡牌是否可见")]
        [return: ActionNodeParam("可见", false, false, false)]
        public static bool isCardVisibleTo([ActionNodeParam("卡牌", false, false, false)] Card card, [ActionNodeParam("玩家", false, false, false)] Player player)
        {
            if (card == null || player == null)
            {
                return false;
            }
            return card.isCardVisibleTo(player);
        }

        /// <summary>
        /// Returns whatever the engine's getDefines gives, without any filtering or copying at this
        /// level.
        /// </summary>
        [ObsoletedKeyMethod(103001, "卡牌定义", "获取所有卡牌定义")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine[] getAllCardDefines(CardEngine game)
        {
            return game.getDefines();
        }



        /// <summary>
        /// Resolves one reference by its card pool id and define id. A null reference gives null,
        /// and no exception is caught here, unlike getSkill below.
        /// </summary>
        [Obsolete]
        [ObsoletedKeyMethod(103002, "卡牌定义", "获取卡牌定义")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine getCardDefine(CardEngine game, [ActionNodeParam("卡牌引用", true, false, false)] DefineReference cardRef)
        {
            if (cardRef == null)
            {
                return null;
            }
            return game.getDefine(cardRef.cardPoolId, cardRef.defineId);
        }



        /// <summary>
        /// Resolves an array of references in order, so result[i] corresponds to cardRefs[i]. A
        /// null or empty input gives a fresh empty array rather than null.
        /// </summary>
        [ObsoletedKeyMethod(103003, "卡牌定义", "获取卡牌定义列表")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine[] getCardDefineArray(CardEngine game, [ActionNodeParam("卡牌引用", true, false, false)] DefineReference[] cardRefs)
        {
            if (cardRefs == null || cardRefs.Length < 1)
            {
                return new CardDefine[0];
            }
            var result = new CardDefine[cardRefs.Length];
            for (int i = 0; i < cardRefs.Length; i++)
            {
                result[i] = game.getDefine(cardRefs[i].cardPoolId, cardRefs[i].defineId);
            }
            return result;
        }



        /// <summary>
        /// A null definition or a null tag answers false. Otherwise the answer comes from
        /// cardDefine.hasTag.
        /// </summary>
        [ObsoletedKeyMethod(103004, "卡牌定义", "卡牌定义是否具有标签")]
        [return: ActionNodeParam("值", false, false, false)]
        public static bool cardDefineHasTag([ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine, [ActionNodeParam("标签", false, false, false)] CardTagName tag)
        {
            if (cardDefine == null || tag == null)
            {
                return false;
            }
            return cardDefine.hasTag(tag);
        }

        /// <summary>
        /// Uses Array.Empty for a missing definition, so callers can always enumerate the result
        /// without a null check.
        /// </summary>
        [THHActionMethod(103019, "卡牌定义", "获取卡牌定义的标签列表")]
        [return: ActionNodeParam("标签列表", false, false, false)]
        public static string[] getCardDefineTagList([ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine)
        {
            if (cardDefine == null)
            {
                return System.Array.Empty<string>();
            }
            return cardDefine.getTags();
        }

        /// <summary>
        /// Picks one definition from the array. A single-element array returns that element
        /// directly without drawing a random number. For a longer array, for example of length 4,
        /// the engine's randomInt is asked for a value between 0 and 3, and that value is used as
        /// the index.
        /// </summary>
        [Obsolete]
        [ObsoletedKeyMethod(-8, "卡牌定义", "获取随机卡牌定义")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine getRandomCardDefine(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)] CardDefine[] cardDefines)
        {
            if (cardDefines == null || cardDefines.Length < 1)
            {
                return null;
            }
            if (cardDefines.Length == 1)
            {
                return cardDefines[0];
            }
            return cardDefines[game.randomInt(0, cardDefines.Length - 1)];
        }

        /// <summary>
        /// Maps the selector to a type test on the definition. Spell, Servant, Master and Skill
        /// each have their own case. Every other selector value falls through to the default branch
        /// and is tested with isItem. The default branch comes first in the switch, but that does
        /// not change the matching: each explicit case still wins for its own value.
        /// </summary>
        [Obsolete]
        [ObsoletedKeyMethod(103005, "卡牌定义", "卡牌定义类型判断")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool IsCardDefineOfTypeObsolete([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card, [ActionNodeParam("卡牌类型", true, false, false)] CardDefineSelect select)
        {
            if (card == null)
            {
                return false;
            }
            switch (select)
            {
                default:
                    return card.isItem();
                case CardDefineSelect.Spell:
                    return card.isSpell();
                case CardDefineSelect.Servant:
                    return card.isServant();
                case CardDefineSelect.Master:
                    return card.isMaster();
                case CardDefineSelect.Skill:
                    return card.isSkill();
            }
        }

        /// <summary>
        /// Compares the definition's type string with type.value for equality. A null definition or
        /// a null CardType answers false, so a missing type never matches.
        /// </summary>
        [ObsoletedKeyMethod(103024, "卡牌定义", "卡牌定义类型判断")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool IsCardDefineOfType([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card, [ActionNodeParam("卡牌类型", false, false, false)] CardType type)
        {
            if (card == null || type == null)
            {
                return false;
            }
            return card.type == type.value;
        }

        /// <summary>
        /// Only the definition is checked for null; the keyword is passed to hasKeyword exactly as
        /// given.
        /// </summary>
        [ObsoletedKeyMethod(103006, "卡牌定义", "卡牌定义关键词判断")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool CardDefineHasKeywords([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card, [ActionNodeParam("关键词", false, false, false)] KeywordName select)
        {
            if (card == null)
            {
                return false;
            }
            return card.hasKeyword(select);
        }



        /// <summary>
        /// Builds a definition array in the same order as the cards. A null card produces a null
        /// slot rather than shortening the array, so for example {a, null} becomes {a.define,
        /// null}. A null or empty input returns null here, not an empty array.
        /// </summary>
        [ObsoletedKeyMethod(103007, "卡牌定义", "获取目标卡牌的定义列表")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine[] getTagetCardDefineArray(
            [ActionNodeParam("卡牌", false, false, false)] Card[] cards)
        {
            if (cards == null || cards.Length < 1)
            {
                return null;
            }
            var cardDefines = new CardDefine[cards.Length];
            for (int i = 0; i < cards.Length; i++)
            {
                cardDefines[i] = cards[i]?.define;
            }
            return cardDefines;
        }

        /// <summary>
        /// The null-conditional operator returns null for a missing card instead of throwing.
        /// </summary>
        [ObsoletedKeyMethod(103008, "卡牌定义", "获取单张卡牌的定义")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine getSpecificCardDefine(
            [ActionNodeParam("卡牌", false, false, false)] Card card)
        {
            return card?.define;
        }

        /// <summary>
        /// Turns a card into another definition through THHCard.setDefine, with isreset forwarded
        /// as given, and publishes the resulting event as "outEvent". The card returned is read
        /// from the event's variable under the label "卡牌", not taken from the input. If the event
        /// is null, the result is null. If the definition is null, no change is made, the output is
        /// set to null, and the original card is returned.
        /// </summary>
        [EventNode(typeof(SetCardDefineEventDefine))]
        [ObsoletedKeyMethod(202029, "卡牌定义", "变形为卡牌定义")]
        [return: ActionNodeParam("卡牌", false, false, false)]
        public static async Task<Card> cardSetDefine(CardEngine game, Flow flow, ActionNode node, [ActionNodeParam("卡牌", false, false, false)] Card card,
            [ActionNodeParam("卡牌定义", false, false, false)] CardDefine define,
            [ActionNodeParam("是否重置卡牌", false, false, false)] bool isreset,
            [ActionNodeParam("设置卡牌定义事件", false, false, true), NodeParamEventType(typeof(SetCardDefineEventDefine))] EventArg outEvent)
        {
            if (define == null)
            {
                setOutParam(flow, node, "outEvent", null);
                return card;
            }
            outEvent = await THHCard.setDefine(card, game, define, isreset);
            setOutParam(flow, node, "outEvent", outEvent);
            return outEvent?.getVar<Card>("卡牌");
        }

        /// <summary>
        /// Reads a property from the definition by a free-form name, typed as object. A null
        /// definition gives null.
        /// </summary>
        [Obsolete]
        [ObsoletedKeyMethod(103009, "卡牌定义", "获取卡牌定义属性（过时）")]
        [return: ActionNodeParam("值", false, false, false)]
        public static object getCardDefineProp([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card, [ActionNodeParam("属性名称", false, false, false)] string propName)
        {
            if (card == null)
            {
                return null;
            }
            return card.getProp<object>(propName);
        }

        /// <summary>
        /// Same lookup as getCardDefineProp, but the property name comes as a
        /// CardDefinePropertyGetterName, which is passed straight to getProp.
        /// </summary>
        [THHActionMethod(103020, "卡牌定义", "获取卡牌定义属性")]
        [return: ActionNodeParam("值", false, false, false)]
        public static object getCardDefinePropByPropertyName([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card, [ActionNodeParam("属性名称", false, false, false)] CardDefinePropertyGetterName propName)
        {
            if (card == null)
            {
                return null;
            }
            return card.getProp<object>(propName);
        }



        /// <summary>
        /// A null definition gives a cost of 0. Otherwise the cost comes from
        /// CardDefineHelper.getCost.
        /// </summary>
        [ObsoletedKeyMethod(103010, "卡牌定义", "获取卡牌定义花费")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardDefineCost([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card)
        {
            if (card == null)
            {
                return 0;
            }
            return CardDefineHelper.getCost(card);
        }

        /// <summary>
        /// A null definition gives an attack of 0. Otherwise the value comes from
        /// CardDefineHelper.getAttack.
        /// </summary>
        [ObsoletedKeyMethod(103011, "卡牌定义", "获取卡牌定义攻击力")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardDefineAttack([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card)
        {
            if (card == null)
            {
                return 0;
            }
            return CardDefineHelper.getAttack(card);
        }

        /// <summary>
        /// Returns the definition's base life from CardDefineHelper.getLife, or 0 if the definition
        /// is null.
        /// </summary>
        [ObsoletedKeyMethod(103012, "卡牌定义", "获取卡牌定义生命值")]
        [return: ActionNodeParam("值", false, false, false)]
        public static int getCardDefineMaxLife([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card)
        {
            if (card == null)
            {
                return 0;
            }
            return CardDefineHelper.getLife(card);
        }

        /// <summary>
        /// A null definition gives 0. Otherwise the value comes from
        /// CardDefineHelper.getSpellDamage.
        /// </summary>
        [ObsoletedKeyMethod(103013, "卡牌定义", "获取卡牌定义法术伤害")]
        [return: ActionNodeParam("伤害", false, false, false)]
        public static int getCardDefineSpellDamage([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card)
        {
            if (card == null)
            {
                return 0;
            }
            return CardDefineHelper.getSpellDamage(card);
        }

        /// <summary>
        /// A null definition answers false. Otherwise the answer comes from the definition's own
        /// isToken.
        /// </summary>
        [ObsoletedKeyMethod(103014, "卡牌定义", "是否为衍生牌")]
        [return: ActionNodeParam("真值", false, false, false)]
        public static bool isToken([ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine)
        {
            if (cardDefine == null)
            {
                return false;
            }
            return cardDefine.isToken();
        }

        /// <summary>
        /// Looks up the definition that a definition's skill reference points to. A null definition
        /// and a missing reference both give null. If the engine throws UnknowDefineException
        /// because the reference points to nothing, that is also turned into null instead of
        /// failing the node.
        /// </summary>
        [ObsoletedKeyMethod(103015, "卡牌定义", "获取英雄牌技能")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine getSkill(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)] CardDefine card)
        {
            var skillRef = (card != null) ? THHCard.getSkillRef(card) : null;
            if (skillRef == null)
            {
                return null;
            }
            try
            {
                return game.getDefine(skillRef);
            }
            catch (UnknowDefineException)
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern as getSkill, but the reference comes from CATEGORY.getCharacterRef. An
        /// unknown reference gives null rather than an exception.
        /// </summary>
        [ObsoletedKeyMethod(103016, "卡牌定义", "获取卡牌定义对应角色")]
        [return: ActionNodeParam("卡牌定义", false, false, false)]
        public static CardDefine getCardDefineCharacter(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)] CardDefine card)
        {
            var characterRef = (card != null) ? CATEGORY.getCharacterRef(card) : null;
            if (characterRef == null)
            {
                return null;
            }
            try
            {
                return game.getDefine(characterRef);
            }
            catch (UnknowDefineException)
            {
                return null;
            }
        }

        /// <summary>
        /// A definition counts as collectible when it is not null and is not a master, not a skill
        /// and not a token. Every other definition type passes this test.
        /// </summary>
        [Obsolete]
        [ObsoletedKeyMethod(-12, "卡牌定义", "卡牌是否可收藏")]
        [return: ActionNodeParam("可收藏", false, false, false)]
        public static bool isCardDefineCollectible([ActionNodeParam("卡牌定义", false, false, false)] CardDefine card)
        {
            return card != null && !card.isMaster() && !card.isSkill() && !card.isToken();
        }

        /// <summary>
        /// Runs the given definition's battlecries on each non-null card in turn, awaiting each
        /// one, and passes the same target array every time. The definition and the targets are not
        /// checked for null here. A null card array does nothing.
        /// </summary>
        [ObsoletedKeyMethod(202030, "卡牌定义", "触发卡牌定义宣言")]
        public static async Task triggerCardDefineBattlecry(CardEngine game,
            [ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine,
            [ActionNodeParam("卡牌", false, false, false)] Card[] cards,
            [ActionNodeParam("目标卡牌", false, false, false)] Card[] targets)
        {
            if (cards == null)
            {
                return;
            }
            foreach (var card in cards)
            {
                if (card != null)
                {
                    await card.triggerCardDefineBattlecries(game, cardDefine, targets);
                }
            }
        }

        /// <summary>
        /// The answer comes from EffectHelper.hasBattlecry over the definition's effects. A null
        /// definition answers false.
        /// </summary>
        [ObsoletedKeyMethod(103017, "卡牌定义", "卡牌定义具有宣言")]
        [return: ActionNodeParam("值", false, false, false)]
        public static bool cardDefineHasBattlecry(
            [ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine)
        {
            if (cardDefine == null)
            {
                return false;
            }
            return EffectHelper.hasBattlecry(cardDefine.getEffects());
        }

        /// <summary>
        /// Works like triggerCardDefineBattlecry, but without targets. Each non-null card runs the
        /// definition's deathrattles in array order, one after another.
        /// </summary>
        [ObsoletedKeyMethod(202031, "卡牌定义", "触发卡牌定义遗言")]
        public static async Task triggerCardDefineDeathRattles(CardEngine game,
            [ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine,
            [ActionNodeParam("卡牌", false, false, false)] Card[] cards)
        {
            if (cards == null)
            {
                return;
            }
            foreach (var card in cards)
            {
                if (card != null)
                {
                    await card.triggerCardDefineDeathRattles(game, cardDefine);
                }
            }
        }

        /// <summary>
        /// A null definition answers false. Otherwise EffectHelper.hasDeathRattles inspects the
        /// definition's effects.
        /// </summary>
        [ObsoletedKeyMethod(103018, "卡牌定义", "卡牌定义具有遗言")]
        [return: ActionNodeParam("值", false, false, false)]
        public static bool cardDefineHasDeathrattle([ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine)
        {
            if (cardDefine == null)
            {
                return false;
            }
            return EffectHelper.hasDeathRattles(cardDefine.getEffects());
        }

        /// <summary>
        /// Runs a definition's active effect on each non-null card with the shared targets. The
        /// method does nothing unless the cards and the definition are both present and the
        /// definition is a spell or a skill. For example, a servant definition returns early and no
        /// card is touched.
        /// </summary>
        [ObsoletedKeyMethod(202032, "卡牌定义", "触发法术或技能卡牌定义效果")]
        public static async Task activeSpellCardDefineEffect(CardEngine game,
            [ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine,
            [ActionNodeParam("卡牌", false, false, false)] Card[] cards,
            [ActionNodeParam("目标卡牌", false, false, false)] Card[] targets)
        {
            if (cards == null)
            {
                return;
            }
            if (cardDefine == null)
            {
                return;
            }
            if (!cardDefine.isSpell() && !cardDefine.isSkill())
            {
                return;
            }
            foreach (var card in cards)
            {
                if (card != null)
                {
                    await card.triggerCardDefineActiveEffect(game, cardDefine, targets);
                }
            }
        }

        /// <summary>
        /// Decides whether a definition is a trap by looking for a trap effect with
        /// EffectHelper.hasTrap, not by looking at its type. The game parameter is not used.
        /// </summary>
        [THHActionMethod(103021, "卡牌定义", "卡牌定义是否是陷阱")]
        [return: ActionNodeParam("值", false, false, false)]
        public static bool cardDefineIsTrap(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine)
        {
            if (cardDefine == null)
            {
                return false;
            }
            return EffectHelper.hasTrap(cardDefine.getEffects());
        }

        /// <summary>
        /// Gets the definition's targeted active effects as seen from the source card. Each effect
        /// is wrapped in a BuffEffectPair with a null buff, and the pairs are given to
        /// source.filterTargetEffects together with the cards already selected. A missing
        /// definition or source gives an empty array.
        /// </summary>
        [THHActionMethod(103022, "卡牌定义", "获取卡牌定义的合法使用目标")]
        [return: ActionNodeParam("合法目标集合", false, false, false)]
        public static Card[] getAllLegalCardDefineTargets(CardEngine game, [ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine, [ActionNodeParam("源卡牌", false, false, false)] Card source, [ActionNodeParam("已选卡牌", false, false, false)] Card[] selectedCards)
        {
            if (cardDefine == null || source == null)
            {
                return new Card[0];
            }

            Effect[] effects = cardDefine.getFullTargetActiveEffects(game, source).ToArray();
            return source.filterTargetEffects(game, effects.Select(e => new BuffEffectPair(null, e)), selectedCards);
        }

        /// <summary>
        /// Returns the raw type string that IsCardDefineOfType compares against, or null for a
        /// missing definition.
        /// </summary>
        [THHActionMethod(103023, "卡牌定义", "获取卡牌定义的类型")]
        [return: ActionNodeParam("卡牌类型", false, false, false)]
        public static string getCardDefineType(
            [ActionNodeParam("卡牌定义", false, false, false)] CardDefine cardDefine)
        {
            if (cardDefine == null)
            {
                return null;
            }
            return cardDefine.type;
        }

    }
}
