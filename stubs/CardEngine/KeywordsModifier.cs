// Stand-in for the card engine's KeywordsModifier: a PropModifier of the "keywords" property.
namespace TouhouCardEngine
{
    public class KeywordsModifier : PropModifier
    {
        public KeywordsModifier() { propName = "keywords"; }
    }
}
