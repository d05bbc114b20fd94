// Stand-in for the card engine's LocalizeHelper: finds an entry by key and picks the language's text.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine.Shared
{
    public static class LocalizeHelper
    {
        public static TObj getLocalizedObject<TKey, TObj>(IEnumerable<TObj> list, TKey key) where TObj : ILocalizedObject<TKey>
        {
            if (list == null || key == null) return default;
            return list.FirstOrDefault(o => o != null && Equals(o.value, key));
        }
        /// <summary>The entry's text in that language; the key itself when there is no entry or no text for it.</summary>
        public static string localize<TObj>(IEnumerable<TObj> list, string key, string language) where TObj : ILocalizedObject<string>
        {
            var obj = getLocalizedObject<string, TObj>(list, key);
            var text = obj?.getTranslation(language);
            return string.IsNullOrEmpty(text) ? key : text;
        }
    }
}
