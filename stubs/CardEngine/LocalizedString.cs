// Stand-in for the card engine's LocalizedString: a text key and its translation per language.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine.Shared
{
    public class LocalizedString : ILocalizedObject<string>
    {
        public string value;
        string ILocalizedObject<string>.value => value;
        public Dictionary<string, string> translations = new Dictionary<string, string>();
        public LocalizedString() { }
        public LocalizedString(string key) { value = key; }
        public void setTranslation(string language, string text) => translations[language] = text;
        public string getTranslation(string language) => language != null && translations.TryGetValue(language, out var text) ? text : null;
        public IEnumerable<string> getAllLanguages() => translations.Keys.ToArray();
        /// <summary>Every translation, with the key itself first when includeKey is true.</summary>
        public IEnumerable<string> getAllTranslations(bool includeKey)
        {
            return includeKey ? translations.Values.Prepend(value) : translations.Values;
        }
        public LocalizedString Clone() => new LocalizedString(value) { translations = new Dictionary<string, string>(translations) };
    }
}
