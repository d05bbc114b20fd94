// Stand-in for the card engine's CustomPropertyModifier: a PropModifier of a property the pool names itself.
namespace TouhouCardEngine
{
    public class CustomPropertyModifier : PropModifier
    {
    }
}
