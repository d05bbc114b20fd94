namespace TouhouHeartstone
{
    /// <summary>The kinds of card a node can test for; every kind not named is an item.</summary>
    public enum CardDefineSelect
    {
        Spell,
        Servant,
        Master,
        Skill,
        Item
    }
}
