namespace Game
{
    /// <summary>The card editor's shared texts.</summary>
    public class EditorManager : Manager
    {
        /// <summary>A skin's sound name (出场, 攻击, 死亡...) in the chosen language.</summary>
        public string translateCardSoundName(string name) => game.lang._(name);
    }
}
