namespace Game
{
    /// <summary>The game's settings; the graph editor only keeps a field of it.</summary>
    public class ConfigManager
    {
    }
}
