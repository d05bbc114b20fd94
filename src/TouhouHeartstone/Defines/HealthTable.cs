namespace TouhouHeartstone.Defines
{
    /// <summary>
    /// Maps places stored by older pools to the table's positions. The table's layout keeps rows and columns as
    /// they were, so a stored place maps to the same position.
    /// </summary>
    public static class HealthTable
    {
        public static Position getPositionByLocation(Position location)
        {
            return new Position(location.row, location.column);
        }
    }
}
