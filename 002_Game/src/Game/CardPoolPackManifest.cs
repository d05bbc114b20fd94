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
        public CardPoolPackManifest(CardPoolInfo info, string signature)
        {
            CardPoolID = info.cardPoolId;
            Name = info.cardPoolNameKey;
            Revision = info.editTime;
            Signature = signature;
        }
    }
}
