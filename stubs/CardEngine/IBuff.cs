// Stand-in for the card engine's buff interface: what a node knows of the running buff.
namespace TouhouCardEngine.Interfaces
{
    public interface IBuff
    {
        int instanceID { get; }
    }
}
