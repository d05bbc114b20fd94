// Stand-in for the card engine's Range: the files only name it in a using alias.
namespace TouhouCardEngine
{
    public class Range
    {
    }
}
