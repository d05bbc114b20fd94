// Stand-in for the card engine's LifeModifier: a PropModifier of the "life" property.
namespace TouhouCardEngine
{
    public class LifeModifier : PropModifier
    {
        public LifeModifier() { propName = "life"; }
    }
}
