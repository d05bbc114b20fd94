namespace UI
{
    /// <summary>
    /// The news, opened from the menu.
    /// </summary>
    public class NewsPanel : ClosablePanel
    {
    }
}
