// Stand-in for the card engine's kinds of effect that a graph tests for.
namespace TouhouCardEngine
{
    public enum EffectType
    {
        Aura,
        Event,
        Active,
        Passive
    }
}
