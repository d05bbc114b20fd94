// Stand-in for the card engine's node port (smallest form the card pools need): a name and its define.
namespace TouhouCardEngine
{
    public class Port
    {
        public string name;
        public PortDefine define = new PortDefine();
    }
}
