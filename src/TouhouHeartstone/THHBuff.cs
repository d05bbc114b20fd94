using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>The game's rules on buffs: their properties and who may see them.</summary>
    public static class THHBuff
    {
        /// <summary>Buff or card property, after this prefix and a property's name: the players the property is hidden from.</summary>
        public const string INVISIBLE_TO = "invisibleTo:";

        public static Task<EventArg> setProp(Buff buff, CardEngine game, string propName, object value)
        {
            var arg = new EventArg(new BuffPropertyChangeEventDefine());
            arg.setVar(BuffPropertyChangeEventDefine.BUFF, buff);
            arg.setVar(BuffPropertyChangeEventDefine.PROP_NAME, propName);
            arg.setVar(BuffPropertyChangeEventDefine.VALUE, value);
            return game.triggers.doEvent(arg, a =>
            {
                buff.setProp(propName, a.getVar<object>(BuffPropertyChangeEventDefine.VALUE));
                return Task.CompletedTask;
            });
        }

        public static Task<EventArg> setPropInvisibleTo(this Buff buff, CardEngine game, string propName, Player player, bool invisible)
        {
            var arg = new EventArg(new ChangeBuffPropVisibilityEventDefine());
            arg.setVar(ChangeBuffPropVisibilityEventDefine.BUFF, buff);
            arg.setVar(ChangeBuffPropVisibilityEventDefine.PROP_NAME, propName);
            arg.setVar(ChangeBuffPropVisibilityEventDefine.PLAYER, player);
            arg.setVar(ChangeBuffPropVisibilityEventDefine.INVISIBLE, invisible);
            return game.triggers.doEvent(arg, a =>
            {
                buff.setProp(INVISIBLE_TO + propName, hide(buff.getProp(INVISIBLE_TO + propName), player, a.getVar<bool>(ChangeBuffPropVisibilityEventDefine.INVISIBLE)));
                return Task.CompletedTask;
            });
        }

        public static bool isPropInvisibleTo(this Buff buff, string propName, Player player) => (buff.getProp(INVISIBLE_TO + propName) as Player[])?.Contains(player) == true;

        /// <summary>The players something is hidden from (the old list, null for none), with the player added or taken out.</summary>
        internal static Player[] hide(object hiddenFrom, Player player, bool hidden)
        {
            var others = ((hiddenFrom as Player[]) ?? new Player[0]).Where(p => p != player);
            return (hidden ? others.Append(player) : others).ToArray();
        }
    }
}
