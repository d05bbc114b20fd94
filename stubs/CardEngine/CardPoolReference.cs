// Stand-in for the card engine's CardPoolReference: a pool id and version with value equality.
namespace TouhouCardEngine.Shared
{
    public sealed class CardPoolReference : ICardPoolReference
    {
        public long cardPoolId;
        public int version;
        public CardPoolReference() { }
        public CardPoolReference(long id, int version) { this.cardPoolId = id; this.version = version; }
        long ICardPoolReference.CardPoolID => cardPoolId;
        int ICardPoolReference.CardPoolVersion => version;
        public override bool Equals(object obj) => obj is CardPoolReference other && other.cardPoolId == cardPoolId && other.version == version;
        public override int GetHashCode() => cardPoolId.GetHashCode() * 31 + version;
        public override string ToString() => $"{cardPoolId}@{version}";
        /// <summary>The name a pool version's file has in the download cache.</summary>
        public static string GetResourceID(long id, int version) => $"{id}_{version}";
    }
}
