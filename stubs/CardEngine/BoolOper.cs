// Stand-in for the card engine's BoolOper: the comparison a condition node makes.
namespace TouhouCardEngine
{
    public enum BoolOper
    {
        Equal,
    }
}
