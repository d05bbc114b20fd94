namespace Game
{
    /// <summary>
    /// An obsolete node found in a define's graph, with the id of the card, buff, action or rule that holds it
    /// (0 for the other kinds); equal by value, so each is reported once.
    /// </summary>
    public class ObsoleteNodeHintInfo
    {
        public int cardId;
        public int buffId;
        public int actionId;
        public int ruleId;
        public string nodeName;
        public string nodeType;
        public string obsoleteHint;
        (int, int, int, int, string, string, string) key => (cardId, buffId, actionId, ruleId, nodeName, nodeType, obsoleteHint);
        public override bool Equals(object obj) => obj is ObsoleteNodeHintInfo other && other.key == key;
        public override int GetHashCode() => key.GetHashCode();
    }
}
