// Stand-in for the card engine's ValueInput (smallest form the card pools need): an input port and its parameter index.
namespace TouhouCardEngine
{
    public class ValueInput : Port
    {
        public int paramIndex = -1;
    }
}
