// Stand-in for the card engine's TagModifier: a PropModifier of the "tags" property.
namespace TouhouCardEngine
{
    public class TagModifier : PropModifier
    {
        public TagModifier() { propName = "tags"; }
    }
}
