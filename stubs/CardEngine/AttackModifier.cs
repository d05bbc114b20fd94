// Stand-in for the card engine's AttackModifier: a PropModifier of the "attack" property.
namespace TouhouCardEngine
{
    public class AttackModifier : PropModifier
    {
        public AttackModifier() { propName = "attack"; }
    }
}
