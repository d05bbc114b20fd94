// Stand-in for the card engine's effects of a buff: those of its define.
using System.Linq;

namespace TouhouCardEngine
{
    public static class EffectExtensions
    {
        public static Effect[] getEffects(this Buff buff) => (buff.define as GeneratedBuffDefine)?.effectList.ToArray<Effect>() ?? new Effect[0];
    }
}
