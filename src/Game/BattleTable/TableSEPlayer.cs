namespace Game.BattleTable
{
    /// <summary>The sound an effect on the table plays when it starts.</summary>
    public class TableSEPlayer : SEPlayer
    {
    }
}
