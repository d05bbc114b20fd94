namespace UI.Common
{
    /// <summary>Whether a list is loading, loaded, or failed to load.</summary>
    public enum LoadingState
    {
        Loading,
        Normal,
        Warning,
    }
}
