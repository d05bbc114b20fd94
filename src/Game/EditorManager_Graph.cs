using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    /// <summary>
    /// What the action graph editor offers for the constants of node inputs: keywords, card tags, card types,
    /// piles, buffs, card properties and port types, from the game and the pools being edited.
    /// </summary>
    public partial class EditorManager
    {
        private static EditorManager _instance;

        public static IEnumerable<string> editorKeywords => _instance.game.card.keywords;
        public static IEnumerable<string> editorCardTags => CardManager.cardTags;

        private void Awake()
        {
            _instance = this;
        }

        private IEnumerable<CardPool> getEnvCardPools()
        {
            return _envCardPoolRefs.Select(r => game.card.tryGetCardPool(r, out var pool) ? pool : null).Where(p => p != null);
        }

        /// <summary>The card types that the cards of the edited pools have.</summary>
        public string[] getCardTypes() => getEnvCardPools().SelectMany(p => p.cardDefineList).Select(c => c.type).Where(t => !string.IsNullOrEmpty(t)).Distinct().ToArray();

        public string[] getCardTypeNames() => getCardTypes().Select(t => game.lang._(t)).ToArray();

        public string[] getEditorPortTypeNames() => GraphTypes.getAllPortTypeInfos().Select(i => i.type.Name).ToArray();

        /// <summary>The buffs of the edited pool and of the pools it depends on, with theirs.</summary>
        public BuffReference[] getBuffReferenceRecursions() => getEnvCardPools().SelectMany(p => p.buffDefineList).Select(b => new BuffReference(b.cardPoolId, b.id)).ToArray();

        public string getAnyPileName() => nameof(PileFlag.all);

        public string[] getAllPileValues()
        {
            return new[] { PileFlag.master, PileFlag.hand, PileFlag.skill, PileFlag.deck, PileFlag.field, PileFlag.grave, PileFlag.warp, PileFlag.item, PileFlag.head }
                .Select(p => p.ToString()).ToArray();
        }

        public string[] getAllPileNames() => getAllPileValues().Select(p => game.lang._(p)).ToArray();

        /// <summary>The card properties of the game's rules.</summary>
        public IEnumerable<CardPropertyNameItem> getTranslatedCardProperties()
        {
            return typeof(CARD).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetValue(null))
                .Select(p => new CardPropertyNameItem(p, game.lang._(p)));
        }

        public string getDefaultValueTypeName() => typeof(object).Name;

        public Dictionary<string, string> getValueTypeNameMaps() => getEditorPortTypeNames().ToDictionary(n => n, n => game.lang._(n));
    }
}
