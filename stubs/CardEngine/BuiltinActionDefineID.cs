// Stand-in for the card engine's rule that tells a built-in node's kind from its id.
namespace TouhouCardEngine
{
    public static class BuiltinActionDefineID
    {
        /// <summary>Ids 2xxxxx are action nodes, as is the old id -4 (it deals damage); every other id is a value node.</summary>
        public static NodeDefineType getNodeDefineType(int id)
        {
            return id / 100000 == 2 || id == -4 ? NodeDefineType.Action : NodeDefineType.Function;
        }
    }
}
