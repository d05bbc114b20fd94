namespace UI
{
    /// <summary>
    /// The kinds of value a node port or a property takes in the editor.
    /// </summary>
    public enum ActionNodeValueType
    {
        integer,
        cardReference,
        buffReference,
    }
}
