// Stand-in for the card engine's CardPoolReference: a pool id and version with value equality.
namespace TouhouCardEngine.Shared
{
    public sealed class CardPoolReference : ICardPoolReference
    {
        public long id;
        public int version;
        public CardPoolReference() { }
        public CardPoolReference(long id, int version) { this.id = id; this.version = version; }
        public long cardPoolId => id;
        long ICardPoolReference.CardPoolID => id;
        int ICardPoolReference.CardPoolVersion => version;
        public override bool Equals(object obj) => obj is CardPoolReference other && other.id == id && other.version == version;
        public override int GetHashCode() => id.GetHashCode() * 31 + version;
        public override string ToString() => $"{id}@{version}";
        /// <summary>The name a pool version's file has in the download cache.</summary>
        public static string GetResourceID(long id, int version) => $"{id}_{version}";
    }
}
