using System.Collections.Generic;
using System.Linq;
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
        public CardPoolInfo() { }
        /// <summary>A copy that shares no list with the original, for editing.</summary>
        public CardPoolInfo(CardPoolInfo other)
        {
            cardPoolId = other.cardPoolId;
            editTime = other.editTime;
            versionNumber = other.versionNumber;
            version = other.version;
            cardPoolNameKey = other.cardPoolNameKey;
            imageResPathKey = other.imageResPathKey;
            texturesDir = other.texturesDir;
            soundsDir = other.soundsDir;
            localizedStrings = other.localizedStrings.Select(s => s.Clone()).ToList();
            localizedResources = other.localizedResources.Select(r => r.Clone()).ToList();
            dependencyRefs = other.dependencyRefs?.Select(d => new CardPoolReference(d.id, d.version)).ToArray();
        }
        long ICardPoolReference.CardPoolID => cardPoolId;
        int ICardPoolReference.CardPoolVersion => editTime;
        public LocalizedString getLocalizedString(string key) => LocalizeHelper.getLocalizedObject<string, LocalizedString>(localizedStrings, key);
        public string getCardPoolName(string language) => LocalizeHelper.localize(localizedStrings, cardPoolNameKey, language);
        public string getCardPoolImagePath(string language) => LocalizeHelper.localize(localizedResources, imageResPathKey, language);
    }
}
