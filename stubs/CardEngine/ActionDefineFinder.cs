// Stand-in for the card engine's ActionDefineFinder: looks up an action by reference and name.
namespace TouhouCardEngine
{
    public delegate ActionDefine ActionDefineFinder(DefineReference actionRef, string name);
}
