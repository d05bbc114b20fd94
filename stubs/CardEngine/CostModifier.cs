// Stand-in for the card engine's CostModifier: a PropModifier of the "cost" property.
namespace TouhouCardEngine
{
    public class CostModifier : PropModifier
    {
        public CostModifier() { propName = "cost"; }
    }
}
