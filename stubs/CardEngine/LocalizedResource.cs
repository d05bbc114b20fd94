// Stand-in for the card engine's LocalizedResource: a resource path key and its path per language.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine.Shared
{
    public class LocalizedResource : ILocalizedObject<string>
    {
        public string value;
        string ILocalizedObject<string>.value => value;
        public Dictionary<string, string> translations = new Dictionary<string, string>();
        public LocalizedResource() { }
        public LocalizedResource(string key) { value = key; }
        public void setTranslation(string language, string path) => translations[language] = path;
        public string getTranslation(string language) => language != null && translations.TryGetValue(language, out var path) ? path : null;
        public IEnumerable<string> getAllLanguages() => translations.Keys.ToArray();
        public IEnumerable<string> getAllTranslations(bool includeKey)
        {
            return includeKey ? translations.Values.Prepend(value) : translations.Values;
        }
        public LocalizedResource Clone() => new LocalizedResource(value) { translations = new Dictionary<string, string>(translations) };
    }
}
