// Stand-in for the card engine's BuffReference: a DefineReference that names a buff.
namespace TouhouCardEngine
{
    public class BuffReference : DefineReference
    {
        public BuffReference() { }
        public BuffReference(long cardPoolId, int defineId) : base(cardPoolId, defineId) { }
    }
}
