// Stand-in for the card engine's SpellDamageModifier: a PropModifier of the "spellDamage" property.
namespace TouhouCardEngine
{
    public class SpellDamageModifier : PropModifier
    {
        public SpellDamageModifier() { propName = "spellDamage"; }
    }
}
