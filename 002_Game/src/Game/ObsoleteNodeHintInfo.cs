namespace Game
{
    /// <summary>
    /// An obsolete node found in a define's graph; equal by value, so each is reported once.
    /// </summary>
    public class ObsoleteNodeHintInfo
    {
        public string name;
        public string nodeName;
        public string nodeType;
        public string obsoleteHint;
        public override bool Equals(object obj) => obj is ObsoleteNodeHintInfo other && other.name == name && other.nodeName == nodeName && other.nodeType == nodeType && other.obsoleteHint == obsoleteHint;
        public override int GetHashCode() => (name, nodeName, nodeType, obsoleteHint).GetHashCode();
    }
}
