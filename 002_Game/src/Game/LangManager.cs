using MukioI18n;
using NGettext;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Translates the game's texts with the catalogs found under the streaming assets, and keeps the
    /// chosen language in PlayerPrefs.
    /// </summary>
    public class LangManager : MonoBehaviour
    {
        /// <summary>
        /// The texts as written in the code are in this language; it needs no catalog.
        /// </summary>
        const string SOURCE_LANGUAGE = "zh-CN";
        /// <summary>
        /// Listed before the languages by getLanguagesWithSource: the untranslated key itself.
        /// </summary>
        const string SOURCE = "SOURCE";
        const string CATALOG_DIRECTORY = "i18n";
        const string LANGUAGE_PREF_KEY = "Language";
        public event Action OnLanguageChange;
        readonly I18n i18n = new I18n();
        readonly List<string> languages = new List<string>() { SOURCE_LANGUAGE };
        string language = SOURCE_LANGUAGE;
        ICatalog catalog;

        void Awake()
        {
            string dir = Path.Combine(Application.streamingAssetsPath, CATALOG_DIRECTORY);
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*.mo").OrderBy(f => f))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    i18n.LoadFile(file, new CultureInfo(name));
                    languages.Add(name);
                }
            }
            string saved = PlayerPrefs.GetString(LANGUAGE_PREF_KEY, SOURCE_LANGUAGE);
            language = languages.Contains(saved) ? saved : SOURCE_LANGUAGE;
            catalog = i18n.GetCatalog(new CultureInfo(language));
        }

        public string getLanguage()
        {
            return language;
        }

        public string[] getLanguagesWithSource()
        {
            return languages.Prepend(SOURCE).ToArray();
        }

        public string getLanguageShortCode(string lang)
        {
            return lang == SOURCE ? lang : new CultureInfo(lang).TwoLetterISOLanguageName;
        }

        public void setLanguage(string lang)
        {
            language = lang;
            catalog = i18n.GetCatalog(new CultureInfo(lang));
            PlayerPrefs.SetString(LANGUAGE_PREF_KEY, lang);
            OnLanguageChange?.Invoke();
        }

        public string _(string text, params object[] args)
        {
            return args.Length == 0 ? catalog.GetString(text) : catalog.GetString(text, args);
        }

        public string _p(string context, string text, params object[] args)
        {
            return args.Length == 0 ? catalog.GetParticularString(context, text) : catalog.GetParticularString(context, text, args);
        }

        public string getString(string text)
        {
            return _(text);
        }
    }
}
