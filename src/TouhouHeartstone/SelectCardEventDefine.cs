using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>A player chooses one of several cards; var 所选卡牌 holds the choice.</summary>
    public class SelectCardEventDefine : EventDefine
    {
        public const string PLAYER = "玩家";
        public const string SELECTED = "所选卡牌";
        public SelectCardEventDefine() : base(0, "选择卡牌") { }

        /// <param name="count">How many of the options the player is shown (all when 0).</param>
        /// <param name="hidden">Whether the choice is kept from the other players.</param>
        public static Task<EventArg> doEvent(CardEngine game, Player player, Card[] cards, int count, string title, bool hidden)
        {
            return select(new SelectCardEventDefine(), game, player, cards, count);
        }

        internal static async Task<EventArg> select<T>(EventDefine define, CardEngine game, Player player, T[] options, int count)
        {
            var arg = new EventArg(define);
            arg.setVar(PLAYER, player);
            return await game.triggers.doEvent(arg, async a => a.setVar(SELECTED, await game.askSelect(player, options, count)));
        }
    }
}
