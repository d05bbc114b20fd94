using TouhouCardEngine;

namespace Game
{
    /// <summary>
    /// Turns the contents of a version 1 pool file into a pool. The stored shape of version 1 is the one read
    /// today, so the contents convert as they are, without the repairs newer files get.
    /// </summary>
    public class CardPoolConvertor
    {
        readonly long _cardPoolId;
        readonly SerializableCardPool _seriCardPool;
        readonly MainManager _game;
        readonly TypeFinder _typeFinder;
        public CardPoolConvertor(long cardPoolId, SerializableCardPool seriCardPool, MainManager game, TypeFinder typeFinder)
        {
            _cardPoolId = cardPoolId;
            _seriCardPool = seriCardPool;
            _game = game;
            _typeFinder = typeFinder;
        }
        public CardPool Convert() => _seriCardPool.toCardPool(_cardPoolId, _game, _typeFinder);
    }
}
