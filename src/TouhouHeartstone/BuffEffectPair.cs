using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>An effect and the buff that gives it (null for a define's own effect).</summary>
    public class BuffEffectPair
    {
        public BuffEffectPair(Buff buff, TouhouCardEngine.Effect effect)
        {
            this.buff = buff;
            this.effect = effect;
        }

        public Buff buff { get; }
        public TouhouCardEngine.Effect effect { get; }
    }
}
