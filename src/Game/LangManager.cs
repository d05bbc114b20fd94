/*
 * Awake loads every ".mo" catalog in the "i18n" folder of the streaming assets, each under the
 * culture named by its file name, and picks the saved language if a catalog for it was loaded,
 * otherwise the source language. _ and _p then translate through the current catalog, which is
 * null until Awake has run, so translation calls depend on Awake having run first. setLanguage
 * swaps the catalog, saves the choice in PlayerPrefs and then raises OnLanguageChange, so
 * listeners see the new language when they re-read their texts.
 */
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
        /// <summary>
        /// Raised after the new catalog is in place and the choice is saved.
        /// </summary>
        public event Action OnLanguageChange;
        readonly I18n _i18n = new I18n();
        /// <summary>
        /// Starts with the source language so it can always be chosen, even when no catalog is
        /// found.
        /// </summary>
        readonly List<string> _languages = new List<string>() { SOURCE_LANGUAGE };
        string _language = SOURCE_LANGUAGE;
        ICatalog _catalog;

        void Awake()
        {
            string dir = Path.Combine(Application.streamingAssetsPath, CATALOG_DIRECTORY);
            if (Directory.Exists(dir))
            {
                // Sorted by path so the language list keeps the same order from run to run.
                foreach (string file in Directory.GetFiles(dir, "*.mo").OrderBy(f => f))
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    // The file name is the culture name: "en-US.mo" loads as culture en-US.
                    _i18n.LoadFile(file, new CultureInfo(name));
                    _languages.Add(name);
                }
            }
            string saved = PlayerPrefs.GetString(LANGUAGE_PREF_KEY, SOURCE_LANGUAGE);
            // A saved language whose catalog is no longer present falls back to the source
            // language.
            _language = _languages.Contains(saved) ? saved : SOURCE_LANGUAGE;
            _catalog = _i18n.GetCatalog(new CultureInfo(_language));
        }

        public string getLanguage()
        {
            return _language;
        }

        public string[] getLanguagesWithSource()
        {
            return _languages.Prepend(SOURCE).ToArray();
        }

        public string getLanguageShortCode(string lang)
        {
            // For example "zh-CN" gives "zh"; SOURCE has no culture and is returned unchanged.
            return lang == SOURCE ? lang : new CultureInfo(lang).TwoLetterISOLanguageName;
        }

        public void setLanguage(string lang)
        {
            _language = lang;
            _catalog = _i18n.GetCatalog(new CultureInfo(lang));
            PlayerPrefs.SetString(LANGUAGE_PREF_KEY, lang);
            OnLanguageChange?.Invoke();
        }

        public string _(string text, params object[] args)
        {
            // Without args the text is only looked up, not formatted, so braces in it need no
            // escaping.
            return args.Length == 0 ? _catalog.GetString(text) : _catalog.GetString(text, args);
        }

        public string _p(string context, string text, params object[] args)
        {
            return args.Length == 0 ? _catalog.GetParticularString(context, text) : _catalog.GetParticularString(context, text, args);
        }

        public string getString(string text)
        {
            return _(text);
        }
    }
}
