using Controllers;

namespace Game
{
    /// <summary>
    /// The manifest of an exported pool package: which pool and revision it holds and the signature of its define file.
    /// </summary>
    public class CardPoolPackManifest
    {
        public int FileVersion = 1;
        public long CardPoolID;
        public string Name;
        public int Revision;
        public string Signature;
        public CardPoolPackManifest() { }
        /// <param name="name">the pool's name as the player sees it, shown when an import is refused</param>
        public CardPoolPackManifest(CardPoolInfo info, string name, string signature)
        {
            CardPoolID = info.cardPoolId;
            Name = name;
            Revision = info.editTime;
            Signature = signature;
        }
    }
}
