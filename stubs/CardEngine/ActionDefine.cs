// Stand-in for the card engine's ActionDefine: an action that graph nodes call, by pool and id.
namespace TouhouCardEngine
{
    public class ActionDefine
    {
        public int id;
        public long cardPoolId;
        public string name;
        public DefineReference getDefineRef() => new DefineReference(cardPoolId, id);
    }
}
