// Stand-in for the card engine's typed constant shown on a node port.
namespace TouhouCardEngine
{
    public interface INodeConstProxy<T>
    {
        T value { get; }
    }
}
