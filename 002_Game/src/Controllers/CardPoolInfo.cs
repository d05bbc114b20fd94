using System.Collections.Generic;
using TouhouCardEngine.Shared;

namespace Controllers
{
    /// <summary>
    /// What is known of a card pool before its contents are read: its id, its version (the edit time), the
    /// format it was saved in, and its name and cover image in each language.
    /// </summary>
    public class CardPoolInfo : ICardPoolReference
    {
        public long cardPoolId;
        public int editTime;
        public int versionNumber;
        public float version;
        public string cardPoolNameKey;
        public string imageResPathKey;
        public string texturesDir;
        public string soundsDir;
        public List<LocalizedString> localizedStrings = new List<LocalizedString>();
        public List<LocalizedResource> localizedResources = new List<LocalizedResource>();
        /// <summary>The pool versions this pool's cards may use; null for none.</summary>
        public CardPoolReference[] dependencyRefs;
        long ICardPoolReference.CardPoolID => cardPoolId;
        int ICardPoolReference.CardPoolVersion => editTime;
        public string getCardPoolName(string language) => LocalizeHelper.localize(localizedStrings, cardPoolNameKey, language);
        public string getCardPoolImagePath(string language) => LocalizeHelper.localize(localizedResources, imageResPathKey, language);
    }
}
