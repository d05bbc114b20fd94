using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>An effect of a card (or of a buff on it) is used, answering var 事件, on var 目标卡牌集合.</summary>
    public class EffectTriggerEventDefine : EventDefine
    {
        public const string CARD = "卡牌";
        public const string BUFF = "增益";
        public const string EFFECT = "效果";
        public const string EVENT = "事件";
        public const string TARGETS = "目标卡牌集合";
        public EffectTriggerEventDefine() : base(0, "发动效果") { }

        /// <summary>Runs the effect's graph for the card and buff.</summary>
        public static Task<EventArg> doEvent(CardEngine game, Card card, Buff buff, TouhouCardEngine.Effect effect, EventArg eventArg, Card[] targets)
        {
            var arg = new EventArg(new EffectTriggerEventDefine());
            arg.setVar(CARD, card);
            arg.setVar(BUFF, buff);
            arg.setVar(EFFECT, effect);
            arg.setVar(EVENT, eventArg);
            arg.setVar(TARGETS, targets);
            return game.triggers.doEvent(arg, a => (a.getVar<TouhouCardEngine.Effect>(EFFECT) as GeneratedEffect)?.execute(game, a.getVar<Card>(CARD), a.getVar<Buff>(BUFF),
                a.getVar<EventArg>(EVENT), a.getVar<Card[]>(TARGETS)) ?? Task.CompletedTask);
        }

        /// <summary>As <see cref="doEvent"/> when the effect's trigger condition holds; else nothing happens and the result is null.</summary>
        public static async Task<EventArg> doEventIfValid(CardEngine game, Card card, Buff buff, TouhouCardEngine.Effect effect, EventArg eventArg, Card[] targets)
        {
            if (effect is GeneratedEffect generated && !await generated.checkCondition(game, card, buff, eventArg).ConfigureAwait(false))
                return null;
            return await doEvent(game, card, buff, effect, eventArg, targets).ConfigureAwait(false);
        }
    }
}
