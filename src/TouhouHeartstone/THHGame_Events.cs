using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public static partial class THHGame
    {
        /// <summary>The turns the players have started in this game.</summary>
        public static int getTurnCount(CardEngine game) => game.players.Sum(THHPlayer.getTurnCount);

        /// <summary>The player's turn starts: the player becomes the current player and its turn count grows by one.</summary>
        public static Task<EventArg> turnStart(CardEngine game, Player player)
        {
            var arg = new EventArg(new TurnStartEventDefine());
            arg.setVar(TurnStartEventDefine.PLAYER, player);
            return game.triggers.doEvent(arg, a =>
            {
                game.currentPlayer = player;
                player.setProp(game, PLAYER.TURNCOUNT, THHPlayer.getTurnCount(player) + 1);
                return Task.CompletedTask;
            });
        }

        /// <summary>Sets a variable of the event, as its own event, so other effects see and may change the value.</summary>
        public static Task<EventArg> changeEventVar(this EventArg eventArg, CardEngine game, string varName, object value)
        {
            var arg = new EventArg(new SetEventVarEventDefine());
            arg.setVar(SetEventVarEventDefine.EVENT, eventArg);
            arg.setVar(SetEventVarEventDefine.VAR_NAME, varName);
            arg.setVar(SetEventVarEventDefine.VALUE, value);
            return game.triggers.doEvent(arg, a =>
            {
                eventArg.setVar(a.getVar<string>(SetEventVarEventDefine.VAR_NAME), a.getVar<object>(SetEventVarEventDefine.VALUE));
                return Task.CompletedTask;
            });
        }

        /// <summary>Shows the define to the players (the view answers the event); it changes nothing in the game.</summary>
        public static Task revealCardDefine(CardEngine game, CardDefine define, Player player, bool invisibleForSelf, bool invisibleForOppo)
        {
            var arg = new EventArg(new RevealCardDefineEventDefine());
            arg.setVar(RevealCardDefineEventDefine.CARD_DEFINE, define);
            arg.setVar(RevealCardDefineEventDefine.PLAYER, player);
            arg.setVar(RevealCardDefineEventDefine.INVISIBLE_FOR_SELF, invisibleForSelf);
            arg.setVar(RevealCardDefineEventDefine.INVISIBLE_FOR_OPPONENT, invisibleForOppo);
            return game.triggers.doEvent(arg, a => Task.CompletedTask);
        }
    }
}
