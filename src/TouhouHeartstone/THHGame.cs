using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on the whole game.</summary>
    public static partial class THHGame
    {
        /// <summary>Game property holding the winners once the game has ended.</summary>
        public const string WINNERS = "winners";

        /// <summary>The players in turn order, the first player first.</summary>
        public static Player[] getSortedPlayers(this CardEngine game) => game.players.ToArray();

        public static Task<EventArg> gameEnd(CardEngine game, Player[] winners)
        {
            var arg = new EventArg(new GameEndEventDefine());
            arg.setVar(GameEndEventDefine.WINNERS, winners);
            game.setProp(WINNERS, winners);
            return Task.FromResult(arg);
        }
    }
}
