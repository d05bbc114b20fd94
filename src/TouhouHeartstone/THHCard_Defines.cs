using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public static partial class THHCard
    {
        /// <summary>The hero skill a master define brings, or null.</summary>
        public static DefineReference getSkillRef(CardDefine card) => card.getProp<DefineReference>(CardDefineHelper.SKILL);

        /// <summary>A silenced card has lost the effects of its define.</summary>
        public static bool isSilenced(this Card card, CardEngine game) => card.getProp(CARD.SILENCE) is true;

        /// <summary>The active effects of the define that the card would use when played.</summary>
        public static IEnumerable<TouhouCardEngine.Effect> getFullTargetActiveEffects(this CardDefine define, CardEngine game, Card card) => define.getEffects().OfType<GeneratedActiveEffect>();

        /// <summary>The card becomes a card of the define (var 卡牌 holds it); a reset takes off what was set on it.</summary>
        public static Task<EventArg> setDefine(this Card card, CardEngine game, CardDefine define, bool isReset)
        {
            var arg = new EventArg(new SetCardDefineEventDefine());
            arg.setVar(SetCardDefineEventDefine.CARD, card);
            arg.setVar(SetCardDefineEventDefine.CARD_DEFINE, define);
            arg.setVar(SetCardDefineEventDefine.RESET, isReset);
            return game.triggers.doEvent(arg, a =>
            {
                a.getVar<Card>(SetCardDefineEventDefine.CARD)?.setDefine(a.getVar<CardDefine>(SetCardDefineEventDefine.CARD_DEFINE), a.getVar<bool>(SetCardDefineEventDefine.RESET));
                return Task.CompletedTask;
            });
        }

        /// <summary>Runs the define's battlecry effects for the card, on the targets.</summary>
        public static Task triggerCardDefineBattlecries(this Card card, CardEngine game, CardDefine define, Card[] targets)
        {
            return run(game, card, EffectHelper.withTag(define.getEffects(), EffectHelper.TAG_BATTLECRY), targets);
        }

        public static Task triggerCardDefineDeathRattles(this Card card, CardEngine game, CardDefine define)
        {
            return run(game, card, EffectHelper.withTag(define.getEffects(), EffectHelper.TAG_DEATHRATTLE), null);
        }

        /// <summary>Runs the define's active effects for the card, as if the card were used on the targets.</summary>
        public static Task triggerCardDefineActiveEffect(this Card card, CardEngine game, CardDefine define, Card[] targets)
        {
            return run(game, card, define.getEffects().OfType<GeneratedActiveEffect>(), targets);
        }

        static async Task run(CardEngine game, Card card, IEnumerable<GeneratedEffect> effects, Card[] targets)
        {
            foreach (var effect in effects)
                await effect.execute(game, card, null, null, targets).ConfigureAwait(false);
        }

        /// <summary>The cards that the effects can still target, each once, in the order the effects give them.</summary>
        public static Card[] filterTargetEffects(this Card card, CardEngine game, IEnumerable<BuffEffectPair> effects, Card[] selectedTargets)
        {
            return effects.SelectMany(p => p.effect.getAvaliableTargets(game, card, p.buff, selectedTargets)).Distinct().ToArray();
        }
    }
}
