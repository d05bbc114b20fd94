/*
 * Writes translations into localized string and resource lists, and loads and caches gettext .mo
 * translation catalogs for the standard card pool. The two list writers hold the translation rule
 * for every setter on cards, buffs and pool info: language "SOURCE" returns the translation as the
 * new key without touching the list, and any other language finds or creates an entry under the
 * key and sets that language on it. The pool and pool-info wrappers only choose the list and
 * return the key unchanged when there is no target. Catalog loading is cached per pool id on
 * success only.
 */
using Controllers;
using MukioI18n;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;
using TouhouCardEngine.Unclassified;
using TouhouCardEngine.Unclassified.EmbedClasses;
using UnityEngine;

namespace Game
{
    public partial class CardManager : Manager
    {
        #region Fields
        #endregion

        #region DataOp


        #endregion

        #region Data

        /// <summary>
        /// 将一个翻译插入LocalizedString集合
        /// </summary>
        /// <param name="set"></param>
        /// <param name="key"></param>
        /// <param name="language"></param>
        /// <param name="translation"></param>
        /// <returns>key</returns>
        private string setLocalizedString(List<LocalizedString> set, string key, string language, string translation)
        {
            // "SOURCE" does not touch the set. The caller stores the returned translation as the
            // key, so later lookups use this text as the key.
            if (language == "SOURCE")
                return translation;

            // Looks up the entry by key and adds a new one only if none exists, so repeated writes
            // to the same key update one entry.
            LocalizedString localizedString = LocalizeHelper.getLocalizedObject<string, LocalizedString>(set, key);
            if (localizedString == null)
            {
                localizedString = new LocalizedString(key);
                set.Add(localizedString);
            }
            localizedString.setTranslation(language, translation);
            return key;
        }

        /// <summary>
        /// 将一个翻译插入LocalizedResource集合
        /// </summary>
        /// <param name="set"></param>
        /// <param name="key"></param>
        /// <param name="language"></param>
        /// <param name="translation"></param>
        /// <returns>key</returns>
        private string setLocalizedResource(List<LocalizedResource> set, string key, string language, string translation)
        {
            // Same rule as for strings: "SOURCE" returns the translation as the new key and leaves
            // the resource list untouched.
            if (language == "SOURCE")
                return translation;

            LocalizedResource localizedResource = LocalizeHelper.getLocalizedObject<string, LocalizedResource>(set, key);
            if (localizedResource == null)
            {
                localizedResource = new LocalizedResource(key);
                set.Add(localizedResource);
            }
            localizedResource.setTranslation(language, translation);
            return key;
        }

        /// <summary>
        /// 可能为null
        /// </summary>
        /// <param name="poolRef"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string setCardPoolLocalizedString(ICardPoolReference poolRef, string key, string language, string translation)
        {
            // If the pool cannot be resolved, the old key is returned, so the caller's field is
            // reassigned to its current value and nothing changes.
            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return key;

            return setLocalizedString(cardPool.localizedStringList, key, language, translation);
        }

        /// <summary>
        /// 可能为null
        /// </summary>
        /// <param name="poolRef"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string setCardPoolLocalizedResource(ICardPoolReference poolRef, string key, string language, string translation)
        {
            if (!tryGetCardPool(poolRef, out CardPool cardPool))
                return key;

            return setLocalizedResource(cardPool.localizedResourceList, key, language, translation);
        }

        /// <summary>
        /// Writes into the CardPoolInfo's own lists, which hold the pool's name and image rather
        /// than card text.
        /// </summary>
        private string setCardPoolInfoLocalizedString(CardPoolInfo cardPoolInfo, string key, string language, string translation)
        {
            if (cardPoolInfo == null)
                return key;

            return setLocalizedString(cardPoolInfo.localizedStrings, key, language, translation);
        }

        private string setCardPoolInfoLocalizedResource(CardPoolInfo cardPoolInfo, string key, string language, string translation)
        {
            if (cardPoolInfo == null)
                return key;

            return setLocalizedResource(cardPoolInfo.localizedResources, key, language, translation);
        }

        #endregion

        #region Cardpool I18n

        private (I18n I18n, CultureInfo[] Translations) getOrLoadCardPoolI18n(CardPoolInfo poolInfo, CardPool pool)
        {
            // Returns the cached catalog and culture list if this pool has already been loaded.
            if (cardPoolI18nDict.TryGetValue(poolInfo.cardPoolId, out var pair))
                return pair;

            string moPrefix = null;
            // Only the standard pool has a catalog prefix. Every other pool gets (null, null), and
            // that result is not cached.
            if (poolInfo.cardPoolId == STANDARD_POOL_ID)
                moPrefix = cardPoolMoPrefixClassic;
            else
                return (null, null);

            try
            {
                IEnumerable<string> moFiles;
                string filter = "*.mo";
                // Outside the editor, or when _enableStreamingAssetsInEditor is set, files are
                // listed from streaming assets; in the editor they are listed from the editor
                // directory.
                if (!Application.isEditor || _enableStreamingAssetsInEditor)
                {
                    moFiles = game.fileManager.getStreamingFiles(cardPoolMoDirectory, filter);
                }
                else
                {
                    moFiles = game.fileManager.getFiles(Path.GetFullPath(editorCardPoolMoDirectory), filter);
                }
                I18n i18n = new I18n();
                List<CultureInfo> loadedCultures = new List<CultureInfo>();
                foreach (string moPath in moFiles)
                {
                    // The culture is the part between "{prefix}." and ".mo", made of letters,
                    // hyphens and underscores. For example "{prefix}.zh_CN.mo" gives group
                    // "zh_CN".
                    Match m = Regex.Match(moPath, moPrefix + @"\.([a-zA-Z\-_]+)\.mo");
                    if (m.Success)
                    {
                        string cultureName = m.Groups[1].Value;
                        // The load path is rebuilt from cardPoolMoDirectory, the prefix and the
                        // matched culture name.
                        string loadPath = Path.Combine(cardPoolMoDirectory, moPrefix + "." + cultureName + ".mo");
                        // Underscores become hyphens for CultureInfo, so "zh_CN" becomes "zh-CN".
                        CultureInfo culture = new CultureInfo(cultureName.Replace('_', '-'));
                        i18n.LoadFile(loadPath, culture);
                        loadedCultures.Add(culture);
                    }
                }
                // The pair is cached only after every file has loaded. On an exception nothing is
                // cached, so the next call tries again.
                pair = (i18n, loadedCultures.ToArray());
                cardPoolI18nDict.Add(poolInfo.cardPoolId, pair);
                return pair;
            }
            catch (Exception e)
            {
                // Any failure, such as a culture name CultureInfo does not accept, is logged and
                // gives (null, null) instead of partial results.
                Debug.LogError($"加载卡池{getCardPoolName(poolInfo)}翻译文件失败：{e.Message}");
            }
            return (null, null);
        }

        #endregion
    }
}
