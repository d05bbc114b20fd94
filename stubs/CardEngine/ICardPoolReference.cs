// Stand-in for the card engine's ICardPoolReference: a pool named by id and version (its edit time).
namespace TouhouCardEngine.Shared
{
    public interface ICardPoolReference
    {
        long CardPoolID { get; }
        int CardPoolVersion { get; }
    }
}
