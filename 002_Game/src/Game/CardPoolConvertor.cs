using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// Turns the contents of a version 1 pool file into a pool. The stored shape of version 1 is the one read
    /// today, so the contents convert as they are, without the repairs newer files get.
    /// </summary>
    public class CardPoolConvertor
    {
        readonly long cardPoolId;
        readonly SerializableCardPool seriCardPool;
        readonly MainManager game;
        readonly TypeFinder typeFinder;
        public CardPoolConvertor(long cardPoolId, SerializableCardPool seriCardPool, MainManager game, TypeFinder typeFinder)
        {
            this.cardPoolId = cardPoolId;
            this.seriCardPool = seriCardPool;
            this.game = game;
            this.typeFinder = typeFinder;
        }
        public CardPool Convert() => seriCardPool.toCardPool(cardPoolId, game, typeFinder);
    }
}
