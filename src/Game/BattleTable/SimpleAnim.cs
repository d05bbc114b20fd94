using System;

namespace Game.BattleTable
{
    /// <summary>An animator clip by name, with what runs before it starts and after it ends.</summary>
    public class SimpleAnim
    {
        public string animName;
        public event Action onBeforeAnim;
        public event Action onAfterAnim;

        public void invokeBeforeAnim()
        {
            onBeforeAnim?.Invoke();
        }

        public void invokeAfterAnim()
        {
            onAfterAnim?.Invoke();
        }
    }
}
