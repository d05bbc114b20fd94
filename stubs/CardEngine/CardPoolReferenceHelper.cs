// Stand-in for the card engine's CardPoolReferenceHelper: plain references, and comparison by pool id (whether two references name the same pool).
namespace TouhouCardEngine.Shared
{
    public static class CardPoolReferenceHelper
    {
        public static CardPoolReference ToReference(this ICardPoolReference poolRef)
        {
            return poolRef == null ? null : new CardPoolReference(poolRef.CardPoolID, poolRef.CardPoolVersion);
        }
        public static bool CompareCardPool(ICardPoolReference a, ICardPoolReference b)
        {
            if (a == null || b == null) return a == null && b == null;
            return a.CardPoolID == b.CardPoolID;
        }
    }
}
