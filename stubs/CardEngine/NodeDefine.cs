// Stand-in for the card engine's node define: what the editor offers to add, with the action it makes.
namespace TouhouCardEngine
{
    public class NodeDefine
    {
        public ActionDefine actionDefine;
    }
}
