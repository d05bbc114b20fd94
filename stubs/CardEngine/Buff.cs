// Stand-in for the card engine's buff on a card; the runtime injects the running buff into nodes.
namespace TouhouCardEngine
{
    public class Buff
    {
    }
}
