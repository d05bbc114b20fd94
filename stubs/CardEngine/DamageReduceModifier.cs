// Stand-in for the card engine's DamageReduceModifier: a PropModifier of the "damageReduce" property.
namespace TouhouCardEngine
{
    public class DamageReduceModifier : PropModifier
    {
        public DamageReduceModifier() { propName = "damageReduce"; }
    }
}
