namespace Game.Animations
{
    /// <summary>An effect that covers an area: it stays where it was placed on the source.</summary>
    public class AreaEffect : TableEffect
    {
        protected override void updateAnim(float deltaTime)
        {
        }
    }
}
