using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public static partial class THHGame
    {
        /// <summary>Shows the card to every player (or hides it from all of them when visible is false).</summary>
        public static Task<EventArg> Reveal(CardEngine game, Card card, bool visible)
        {
            var arg = new EventArg(new RevealEventDefine());
            arg.setVar(RevealEventDefine.CARD, card);
            return game.triggers.doEvent(arg, a =>
            {
                card.setProp(THHCard.HIDDEN_FROM, visible ? new Player[0] : game.players);
                return Task.CompletedTask;
            });
        }
    }
}
