/*
 * Stores a whole pool's contents and rebuilds a CardPool from them. Saving converts each kind of
 * define to its stored form and keeps skins, localized strings and localized resources as they
 * are. toCardPool reverses this using one local node definer from the game for every graph. It
 * stamps each card, buff, rule, event and action with the given pool id and points each generated
 * effect back at the card or buff that holds it. A null list in the stored data reads as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using TouhouCardEngine;
using TouhouCardEngine.Shared;

namespace Game
{
    /// <summary>
    /// The stored form of a pool's contents.
    /// </summary>
    [Serializable]
    [MessagePackObject]
    public class SerializableCardPool
    {
        [Key(0)]
        public List<SerializableCardDefine> cards = new List<SerializableCardDefine>();
        [Key(1)]
        public List<UI.CardSkinData> cardSkins = new List<UI.CardSkinData>();
        [Key(2)]
        public List<SerializableBuffDefine> buffs = new List<SerializableBuffDefine>();
        [Key(3)]
        public List<SerializableBuffSkin> buffSkins = new List<SerializableBuffSkin>();
        [Key(4)]
        public List<LocalizedString> localizedStrings = new List<LocalizedString>();
        [Key(5)]
        public List<LocalizedResource> localizedResources = new List<LocalizedResource>();
        [Key(6)]
        public List<SerializableGeneratedRuleLogic> ruleLogics = new List<SerializableGeneratedRuleLogic>();
        /// <summary>Each event as its name followed by its obsolete names.</summary>
        [Key(7)]
        public List<string[]> events = new List<string[]>();
        [Key(8)]
        public List<SerializableActionDefine> actions = new List<SerializableActionDefine>();

        public SerializableCardPool() { }
        public SerializableCardPool(CardPool pool)
        {
            cards = pool.cardDefineList.Select(c => new SerializableCardDefine(c)).ToList();
            cardSkins = pool.cardSkinList.ToList();
            buffs = pool.buffDefineList.Select(b => new SerializableBuffDefine(b)).ToList();
            buffSkins = pool.buffSkinList.Select(s => new SerializableBuffSkin(s)).ToList();
            localizedStrings = pool.localizedStringList.ToList();
            localizedResources = pool.localizedResourceList.ToList();
            ruleLogics = pool.ruleLogicList.Select(SerializeHelper.ToSerializable).ToList();
            // Each event is one array with its name first. For example, name "A" with obsolete
            // names "B" and "C" becomes ["A","B","C"], and a null obsolete list gives just ["A"].
            events = pool.eventDefineList.Select(e => (e.obsoleteNames ?? new string[0]).Prepend(e.eventName).ToArray()).ToList();
            // Only GeneratedActionDefine entries are written; other action defines in the list are
            // skipped.
            actions = pool.actionDefineList.OfType<GeneratedActionDefine>().Select(a => new SerializableActionDefine(a)).ToList();
        }

        /// <summary>The pool's contents, every define given the pool's id and its graphs built with the game's local node definer.</summary>
        public CardPool toCardPool(long cardPoolId, MainManager game, TypeFinder typeFinder)
        {
            // This single definer builds the graphs of every card, buff, rule and action below.
            var definer = game.card.getLocalNodeDefiner();
            var pool = new CardPool();
            foreach (var card in cards ?? new List<SerializableCardDefine>())
            {
                var define = card.toCardDefine(definer);
                // The stored card carries no pool id, so it is given here, before the effects are
                // pointed at the define.
                define.cardPoolId = cardPoolId;
                // Each rebuilt effect gets a reference to the card that holds it, which the stored
                // effect does not keep.
                foreach (var effect in define.getGeneratedEffects())
                    effect.cardDefineRef = define.getDefineRef();
                pool.cardDefineList.Add(define);
            }
            pool.cardSkinList.AddRange(cardSkins ?? new List<UI.CardSkinData>());
            foreach (var buff in buffs ?? new List<SerializableBuffDefine>())
            {
                var define = buff.toBuffDefine(definer);
                // Buffs follow the same pattern as cards: the pool id is set first, then each
                // effect gets the buff's reference.
                define.cardPoolId = cardPoolId;
                foreach (var effect in define.getGeneratedEffects())
                    effect.buffDefineRef = define.getDefineRef();
                pool.buffDefineList.Add(define);
            }
            pool.buffSkinList.AddRange((buffSkins ?? new List<SerializableBuffSkin>()).Select(s => s.toSkin()));
            pool.localizedStringList.AddRange(localizedStrings ?? new List<LocalizedString>());
            pool.localizedResourceList.AddRange(localizedResources ?? new List<LocalizedResource>());
            foreach (var rule in ruleLogics ?? new List<SerializableGeneratedRuleLogic>())
            {
                var logic = rule.deserialize(definer);
                // Rules do not store a pool id, so it is set here after deserialize.
                logic.cardPoolId = cardPoolId;
                pool.ruleLogicList.Add(logic);
            }
            foreach (var names in events ?? new List<string[]>())
                pool.eventDefineList.Add(new EventDefine(cardPoolId, names[0], names.Skip(1).ToArray()));
            foreach (var action in actions ?? new List<SerializableActionDefine>())
                pool.actionDefineList.Add(action.toActionDefine(cardPoolId, definer, typeFinder));
            return pool;
        }
    }
}
