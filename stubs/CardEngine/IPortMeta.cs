// Stand-in for the card engine's port metadata marker.
namespace TouhouCardEngine
{
    public interface IPortMeta
    {
    }
}
