namespace TouhouHeartstone
{
    /// <summary>
    /// A place on the table: a row and a column.
    /// </summary>
    public struct Position
    {
        public int row;
        public int column;
        public Position(int row, int column) { this.row = row; this.column = column; }
    }
}
