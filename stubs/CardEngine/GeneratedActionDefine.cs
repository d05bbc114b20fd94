// Stand-in for the card engine's GeneratedActionDefine: an action made in the editor, run by its own graph.
namespace TouhouCardEngine
{
    public class GeneratedActionDefine : ActionDefine
    {
        public ActionGraph actionGraph = new ActionGraph();
        public string fullKeyWithBrace => "{" + name + "}";
    }
}
