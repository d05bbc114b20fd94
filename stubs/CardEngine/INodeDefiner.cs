// Stand-in for the card engine's INodeDefiner: resolves the actions and events that graph nodes name.
namespace TouhouCardEngine
{
    public interface INodeDefiner
    {
        ActionDefine getActionDefine(DefineReference actionRef, string name);
        EventDefine getEventDefine(EventReference eventRef);
    }
}
