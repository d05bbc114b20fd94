using TouhouCardEngine.Interfaces;

namespace Game.BattleTable
{
    /// <summary>An animation that shows a player a request; RequestAnimation&lt;T&gt; keeps the request's own type.</summary>
    public abstract class RequestAnimation : TableAnimation
    {
        public abstract IRequest request { get; set; }
    }
}
