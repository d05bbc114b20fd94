namespace UI
{
    /// <summary>
    /// A kind of value in the editor and how many array levels it has.
    /// </summary>
    public struct NodeValueType
    {
        public ActionNodeValueType type;
        public int dimension;
        public NodeValueType(ActionNodeValueType type, int dimension)
        {
            this.type = type;
            this.dimension = dimension;
        }
    }
}
