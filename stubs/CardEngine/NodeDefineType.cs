// Stand-in for the card engine's node kinds: a function node gives values, an action node runs in a control chain.
namespace TouhouCardEngine
{
    public enum NodeDefineType
    {
        Function,
        Action,
        Template
    }
}
