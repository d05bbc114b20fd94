// Stand-in for the card engine's NodeDefineType: what kind of node an action define makes.
namespace TouhouCardEngine
{
    public enum NodeDefineType
    {
        Function,
        Template,
    }
}
