/*
 * Tells whether a set of effects holds a battlecry, deathrattle or trap by checking their tags.
 * Only GeneratedEffect instances are checked, so any other effect type never counts.
 */
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>What effects do, told by their tags.</summary>
    public static class EffectHelper
    {
        public const string TAG_BATTLECRY = "宣言";
        public const string TAG_DEATHRATTLE = "遗言";
        public const string TAG_TRAP = "陷阱";

        public static bool hasBattlecry(IEnumerable<TouhouCardEngine.Effect> effects) => withTag(effects, TAG_BATTLECRY).Any();
        public static bool hasDeathRattles(IEnumerable<TouhouCardEngine.Effect> effects) => withTag(effects, TAG_DEATHRATTLE).Any();
        public static bool hasTrap(IEnumerable<TouhouCardEngine.Effect> effects) => withTag(effects, TAG_TRAP).Any();

        /// <summary>
        /// OfType drops nulls and non-generated effects. The result is lazy, so each call
        /// enumerates the source again.
        /// </summary>
        internal static IEnumerable<GeneratedEffect> withTag(IEnumerable<TouhouCardEngine.Effect> effects, string tag) => effects.OfType<GeneratedEffect>().Where(e => e.hasTag(tag));
    }
}
