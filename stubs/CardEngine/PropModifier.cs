// Stand-in for the card engine's PropModifier: a buff's change to one property of a card.
namespace TouhouCardEngine
{
    public class PropModifier
    {
        public string propName;
        public object value;
        /// <summary>True sets the property to the value; false adds the value to it.</summary>
        public bool isSet;
    }
}
