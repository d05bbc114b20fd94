/*
 * Keeps the card manager's keyword table, a resource cache keyed by relative path, and the rule
 * logics of card pools. Keywords are registered once when the manager wakes and are later resolved
 * into translated names and descriptions, or found in a description by regex. loadResource checks
 * the cache first, then turns a pool-relative path into a full path and reads from Resources, a
 * download cache, StreamingAssets or the file system. It parses the bytes into a Sprite or
 * AudioClip and stores the result in the cache. saveExternalResources later writes the cached
 * images and sounds that a pool uses to hash-named files, rewrites every reference and re-keys the
 * cache. Rule logics are built with a fresh id, and only join a pool when addRuleLogic is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Controllers;
using HSVPicker;
using BJSYGameCore;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using UI;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using TouhouHeartstone;
using System.Text.RegularExpressions;
using MukioI18n;

namespace Game {
    // 卡牌管理器
    public partial class CardManager : Manager {

        // 导入卡池的i18n数据（支持i18n文件不在当前目录的情况）
        private void importCardPoolI18n(CardPoolInfo cardPoolInfo, CardPool cardPool) {
            // 辅助方法：将翻译数据合并到 localizedStringList 并更新 localizedStringRefDict
            void updateLocalizedString(string language, string key, string value) {
                // Empty keys are skipped, so a skin without a subname or description key adds
                // nothing.
                if (string.IsNullOrEmpty(key)) return;
                // 尝试从集合中直接获取或尝试从字典中查找，避免重复添加
                var locStr = cardPool.getLocalizedString(key);
                // Each key gets one LocalizedString, found or created here. Later languages add
                // their translation to that same entry, so entries are not duplicated.
                if (locStr == null) {
                    locStr = new LocalizedString(key);
                    cardPool.localizedStringList.Add(locStr);
                }
                locStr.setTranslation(language, value);
            }

            // A null i18n object means the pool has no translation data, and the pool keeps its
            // current strings.
            var (i18n, langs) = getOrLoadCardPoolI18n(cardPoolInfo, cardPool);
            if (i18n == null) return;

            // Each language is done in full, cards then buffs, before the next one; every pass
            // writes one translation per key.
            foreach (var lang in langs) {
                var catalog = i18n.GetCatalog(lang);
                // Card defines are walked to find their skins by id. A define with no skin gets no
                // translation, and only the first skin with a matching id is used.
                foreach (var card in cardPool.cardDefineList) {
                    // 检查皮肤数据，更新皮肤翻译
                    var skin = cardPool.cardSkinList.FirstOrDefault(s => s.id == card.id);
                    if (skin != null) {
                        // Names, subnames and descriptions are looked up under separate contexts,
                        // so the same key text can translate differently for each field.
                        string name = catalog.GetParticularString(cardNameContext, skin.nameKey);
                        string subname = catalog.GetParticularString(cardSubnameContext, skin.subnameKey);
                        string desc = catalog.GetParticularString(cardDescContext, skin.descKey);

                        updateLocalizedString(lang.Name, skin.nameKey, name);
                        updateLocalizedString(lang.Name, skin.subnameKey, subname);
                        updateLocalizedString(lang.Name, skin.descKey, desc);
                    }
                }
                // Buff skins are matched on buffId, not on id, and only their name and description
                // are translated.
                foreach (var buff in cardPool.buffDefineList) {
                    var buffSkin = cardPool.buffSkinList.FirstOrDefault(s => s.buffId == buff.id);
                    if (buffSkin != null) {
                        updateLocalizedString(lang.Name, buffSkin.nameKey, catalog.GetParticularString(buffNameContext, buffSkin.nameKey));
                        updateLocalizedString(lang.Name, buffSkin.descKey, catalog.GetParticularString(buffDescContext, buffSkin.descKey));
                    }
                }
            }
        }
        /// <summary>
        /// Keywords registered without a type are flags, so they are stored as bool.
        /// </summary>
        public void addKeywordInfo(string key, string name, string desc) {
            addKeywordInfo(key, name, desc, typeof(bool));
        }
        public void addKeywordInfo(string key, string name, string desc, Type type) {
            // The type records what kind of value the keyword carries, for example int for amounts
            // such as spell damage.
            keywordInfos.Add(key, new KeywordInfo {
                name = name,
                desc = desc,
                key = key,
                type = type,
            });
        }
        /// <summary>
        /// 尝试根据关键词获取关键词信息
        /// </summary>
        /// <param name="keyword">关键词的ID</param>
        /// <param name="info">如果成功获取到关键词信息，将其赋值给此参数，否则设为null</param>
        /// <returns>是否成功获取到关键词信息</returns>
        public bool tryGetKeywordInfo(string keyword, out KeywordInfo info) {
            return keywordInfos.TryGetValue(keyword, out info);
        }
        /// <summary>
        /// 根据关键词获取关键词信息
        /// </summary>
        /// <param name="keyword">关键词的ID</param>
        /// <returns>关键词信息，如果找不到则返回null</returns>
        public KeywordInfo getKeywordInfo(string keyword) {
            if (tryGetKeywordInfo(keyword, out var info)) {
                return info;
            }
            return null;
        }
        public void getKeywordTexts(string[] keywords, out string[] names, out string[] descs) {
            // A null array is treated as empty, so both outputs are empty arrays and are never
            // null.
            int length = keywords?.Length ?? 0;
            names = new string[length];
            descs = new string[length];
            for (int i = 0; i < length; i++) {
                var keyword = keywords[i];
                // A null entry leaves null in the same slot of both outputs, so the indexes stay
                // aligned with the input.
                if (keyword != null) {
                    names[i] = getKeywordName(keyword);
                    descs[i] = getKeywordDesc(keyword);
                }
            }
        }
        public string getKeywordName(string keyword) {
            if (tryGetKeywordInfo(keyword, out var info)) {
                // The stored name is the source text and is translated on every call, so a change
                // of language shows up without registering again.
                return game.lang._p("关键词名称", info.name);
            }
            // Unregistered keywords still produce a translated placeholder and never null.
            return game.lang._p("关键词名称", "未知关键词"); // 返回"未知关键词"
        }
        public string getKeywordDesc(string keyword) {
            if (tryGetKeywordInfo(keyword, out var info)) {
                return game.lang._p(CONTEXT_KEYWORD_DESCRIPTION, info.desc);
            }
            return game.lang._p(CONTEXT_KEYWORD_DESCRIPTION, KEYWORD_DESC_UNKNOWN);
        }
        /// <summary>
        /// 从描述文本中识别所有涉及的关键词
        /// </summary>
        /// <param name="desc">要分析的描述文本</param>
        /// <returns>描述中涉及的关键词ID数组</returns>
        public string[] getKeywordsInDescription(string desc) {
            // Null or empty text returns a shared empty array without running any regex.
            if (string.IsNullOrEmpty(desc)) return Array.Empty<string>();
            var ids = new List<string>();
            // Each registered keyword is tested once, so the result holds no duplicates; a keyword
            // appears if its pattern matches anywhere in the text.
            foreach (var keyId in keywordInfos.Keys) {
                var name = getKeywordName(keyId);
                // 使用i18n格式进行匹配，避免翻译问题
                string pattern = game.lang.@_(KEYWORD_MATCH_PATTERN, name);
                if (Regex.IsMatch(desc, pattern)) {
                    ids.Add(keyId);
                }
            }
            return ids.ToArray();
        }
        /// <summary>
        /// Must run before any keyword lookup, since keywordInfos is filled only here.
        /// </summary>
        private void onAwake_Keywords() {
            loadBuiltinKeywords();
        }

        /// <summary>
        /// All keywords here are flags except spellDamage and damageReduce, which carry int
        /// amounts. Some pairs share one description: charged and preheat, shackle and frozen.
        /// </summary>
        private void loadBuiltinKeywords() {
            addKeywordInfo("taunt", "守卫", KEYWORD_DESC_TAUNT);
            addKeywordInfo("charge", "先攻", KEYWORD_DESC_CHARGE);
            addKeywordInfo("rush", "速攻", KEYWORD_DESC_RUSH);
            addKeywordInfo("shield", "护盾", KEYWORD_DESC_SHIELD);
            addKeywordInfo("stealth", "隐匿", KEYWORD_DESC_STEALTH);
            addKeywordInfo("permanentStealth", "永久隐匿", KEYWORD_DESC_PERMANENTSTEALTH);
            addKeywordInfo("drain", "吸血", KEYWORD_DESC_DRAIN);
            addKeywordInfo("poisonous", "致命", KEYWORD_DESC_POISONOUS);
            addKeywordInfo("elusive", "魔免", KEYWORD_DESC_ELUSIVE);
            addKeywordInfo("unique", "唯一", KEYWORD_DESC_UNIQUE);
            addKeywordInfo("autocast", "自动施放", KEYWORD_DESC_AUTOCAST);
            addKeywordInfo("cantattack", "无法攻击", KEYWORD_DESC_CANTATTACK);
            addKeywordInfo("windfury", "双击", KEYWORD_DESC_WINDFURY);
            addKeywordInfo("immunity", "无敌", KEYWORD_DESC_IMMUNITY);
            addKeywordInfo("mission", "委托", KEYWORD_DESC_MISSION);
            addKeywordInfo("permanentFrozen", "永久禁锢", KEYWORD_DESC_PERMANENT_FROZEN);
            addKeywordInfo("unplayable", "无法使用", KEYWORD_DESC_UNPLAYABLE);
            addKeywordInfo("illusive", "幻象", KEYWORD_DESC_ILLUSIVE);
            addKeywordInfo("elementalSpell", "元素法术", KEYWORD_DESC_ELEMENTAL_SPELL);
            addKeywordInfo("dowse", "寻觅", KEYWORD_DESC_DOWSE);
            addKeywordInfo("spellDamage", "法术伤害", KEYWORD_DESC_SPELL_DAMAGE, typeof(int));
            addKeywordInfo("damageReduce", "减伤", KEYWORD_DESC_DAMAGE_REDUCE, typeof(int));
            addKeywordInfo("battleCry", "宣言", KEYWORD_DESC_BATTLECRY);
            addKeywordInfo("deathRattle", "遗言", KEYWORD_DESC_DEATHRATTLE);
            addKeywordInfo("trap", "陷阱", KEYWORD_DESC_TRAP);
            addKeywordInfo("charged", "蓄力", KEYWORD_DESC_CAN_BE_CHARGED);
            addKeywordInfo("shackle", "禁锢", KEYWORD_DESC_FROZEN);
            addKeywordInfo("seal", "封印", KEYWORD_DESC_SEAL);
            addKeywordInfo("faithduel", "信仰对决", KEYWORD_DESC_FAITHDUEL);
            addKeywordInfo("vanish", "消失", KEYWORD_DESC_VANISH);
            addKeywordInfo("frozen", "被禁锢", KEYWORD_DESC_FROZEN);
            addKeywordInfo("preheat", "可蓄力", KEYWORD_DESC_CAN_BE_CHARGED);
        }

        /// <summary>
        /// An existing entry for the path is overwritten. Keys are relative paths for loaded
        /// resources, and hash file names once saveExternalResources has saved them.
        /// </summary>
        public void addResourceToCache<T>(string path, T t) where T : Object {
            _externalResourcesCacheDict[path] = t;
        }
        public T getResourceFromCache<T>(string path) where T : Object {
            if (_externalResourcesCacheDict.TryGetValue(path, out var obj)) {
                // A cached object of another type, or a null entry, yields null, so the caller
                // loads it again.
                if (obj is T result) {
                    return result;
                }
            }
            return null;
        }
        public string getResourcePath<T>(T res) where T : Object {
            // Reverse lookup by linear scan, returning the first key whose value is this very
            // object.
            foreach (var kvp in _externalResourcesCacheDict) {
                // Casting to object compares references and skips UnityEngine.Object's overloaded
                // equality, which would treat destroyed objects as null.
                if ((object)kvp.Value == res) {
                    return kvp.Key;
                }
            }
            return null;
        }
        public static bool isHashNamedResource(string path) {
            var withoutExt = Path.GetFileNameWithoutExtension(path);
            // True only when the file name without extension is 64 characters long and the first
            // 32 characters of the given path are all letters or digits.
            if (withoutExt.Length == 64) {
                var hash = path.Substring(0, 32);
                return hash.All(char.IsLetterOrDigit);
            }
            return false;
        }

        public bool isResourceExists(ICardPoolReference poolRef, ResourceType type, string relativePath) {
            // An empty path never names a resource, so no path is built for it.
            if (string.IsNullOrEmpty(relativePath)) return false;
            var fullPath = getFullResourcePath(poolRef, type, relativePath);
            // Paths marked for StreamingAssets go through the streaming reader, because those
            // files may not be reachable through plain file checks.
            if (PathExtensions.isStreamingAssetsPath(fullPath, out var path)) {
                return game.fileManager.isStreamingBinaryFileExist(path);
            } else {
                return game.fileManager.isFileExist(fullPath);
            }
        }
        public T parseResource<T>(ResourceType resourceType, byte[] data) where T : Object {
            // Null or empty data yields null rather than an empty sprite or clip.
            if (data == null || data.Length == 0) {
                return default;
            }
            switch (resourceType) {
                case ResourceType.Texture:
                    // The as cast returns null when T does not match the resource type, for
                    // example asking for an AudioClip with Texture.
                    return createSprite(data) as T;
                case ResourceType.Sound:
                    return game.seManager.Decompress(data) as T;
                default:
                return default;
            }
        }

        /// <summary>
        /// defaultValue is returned only when the pool, the path or the full path is missing. A
        /// load that fails further on returns null instead.
        /// </summary>
        public async Task<T> loadResource<T>(ICardPoolReference cardPoolRef, ResourceType resourceType, string relativePath, T defaultValue = default) where T : Object {
            if (cardPoolRef == null) {
                return defaultValue;
            }
            if (string.IsNullOrEmpty(relativePath)) {
                return defaultValue;
            }
            // The cache key is the relative path alone, not the pool, so two pools asking for the
            // same relative path share one cached object.
            var resource = getResourceFromCache<T>(relativePath);
            if (resource != null) {
                return resource;
            }
            var fullPath = getFullResourcePath(cardPoolRef, resourceType, relativePath);
            if (fullPath == null) {
                return defaultValue;
            }
            // Resources paths are loaded through Resources.Load without reading bytes. Other paths
            // are read as bytes and then parsed.
            if (PathExtensions.isResourcesPath(fullPath, out var resourcesPath)) {
                resource = loadResourceAsset<T>(resourcesPath);
            } else {
                var data = await loadResourceBytes(resourceType, fullPath);
                if (data != null) {
                    resource = parseResource<T>(resourceType, data);
                }
            }
            // A failed load stores null. getResourceFromCache does not return that entry, so a
            // later call tries again, and saveExternalResources warns about it and skips it.
            addResourceToCache(relativePath, resource); // 无论成功加载与否都要加入缓存
            return resource;


        }
        public async Task<byte[]> loadResourceBytes(ResourceType resourceType, string fullPath) {
            if (string.IsNullOrEmpty(fullPath)) {
                return null;
            }
            // Paths outside local pools are first looked up in the download cache, keyed by file
            // name without extension, for example "abc.png" becomes "abc".
            if (!isLocalCardPoolPath(fullPath)) {
                var pathKey = Path.GetFileNameWithoutExtension(fullPath);
                if (game.cache.FileExists(resourceType, pathKey)) {
                    return await loadCacheBytes(resourceType, pathKey);
                }
            }
            // Only when there is no cached copy does the read fall through to StreamingAssets or
            // the file system.
            if (PathExtensions.isStreamingAssetsPath(fullPath, out var path)) {
                return await loadStreamingAssetBytes(path);
            } else {
                return await loadExternalBytes(fullPath);
            }
        }
        // 将外部导入的资源全部保存到文件系统中
        public async Task saveExternalResources(CardPoolInfo cardPoolInfo, CardPool cardPool) {
            // The pool id sets the directory that saveResourceBytes writes into.
            var cardPoolId = cardPoolInfo.cardPoolId;

            // 处理外部资源

            var removeResourcesPathList = new List<string>();
            var savedPathResourcePairList = new List<KeyValuePair<string, Object>>();

            foreach (var kvp in _externalResourcesCacheDict) {
                var cachePath = kvp.Key;
                var obj = kvp.Value;
                // Resources that already carry hash names are skipped, so they are not saved a
                // second time.
                if (isHashNamedResource(cachePath)) {
                    continue;
                }
                // The object cast catches entries that are truly null, such as those left by
                // failed loads.
                if ((object)obj == null) {
                    Debug.LogWarning($"资源{cachePath}为空");
                    continue;
                }

                if (obj is Sprite sprite) {
                    // Both queries are lazy. They are evaluated in the count below and again in
                    // the loops, so each resource is tested against cachePath when it is reached.
                    var infoResourcesUsedThis = cardPoolInfo.localizedResources.Where((res) => res.getAllTranslations(true).Contains(cachePath));
                    var resourcesUsedThis = cardPool.localizedResourceList.Where((res) => res.getAllTranslations(true).Contains(cachePath));
                    var isCover = cardPoolInfo.imageResPathKey == cachePath;
                    // An image is saved only when it is the cover or a translation of some
                    // localized resource uses it. Images nothing refers to are neither saved nor
                    // removed from the cache.
                    if (isCover || infoResourcesUsedThis.Count() + resourcesUsedThis.Count() > 0) {
                        // saveImage returns the saved file name, which replaces cachePath in every
                        // reference below.
                        var pathKey = await saveImage(cardPoolId, sprite.texture, true, 90);

                        removeResourcesPathList.Add(cachePath);
                        savedPathResourcePairList.Add(new KeyValuePair<string, Object>(pathKey, sprite));

                        foreach (var res in infoResourcesUsedThis) {
                            // The default value and each language's translation are rewritten
                            // separately, since any of them may point at this image.
                            if (res.value == cachePath) {
                                res.value = pathKey;
                            }
                            foreach (var lang in res.getAllLanguages()) {
                                if (res.getTranslation(lang) == cachePath) {
                                    res.setTranslation(lang, pathKey);
                                }
                            }
                        }
                        foreach (var res in resourcesUsedThis) {
                            if (res.value == cachePath) {
                                // Card and buff skins point at images by path as well. They are
                                // rewritten only when the resource's default value matched, not
                                // when only a translation did.
                                res.value = pathKey;
                                var cardSkins = cardPool.cardSkinList.Where(s => s.imagePathKey == cachePath);
                                var buffSkins = cardPool.buffSkinList.Where(s => s.imagePathKey == cachePath);
                                foreach (var skin in cardSkins) {
                                    skin.imagePathKey = pathKey;
                                }
                                foreach (var skin in buffSkins) {
                                    skin.imagePathKey = pathKey;
                                }
                            }
                            foreach (var lang in res.getAllLanguages()) {
                                if (res.getTranslation(lang) == cachePath) {
                                    res.setTranslation(lang, pathKey);
                                }
                            }
                        }
                        // A picked cover becomes a resource entry of the pool's info, as the other
                        // images are, so export and workshop upload take its file.
                        if (isCover) {
                            cardPoolInfo.imageResPathKey = pathKey;
                            if (LocalizeHelper.getLocalizedObject<string, LocalizedResource>(cardPoolInfo.localizedResources, pathKey) == null)
                                cardPoolInfo.localizedResources.Add(new LocalizedResource(pathKey));
                        }
                    }
                } else if (obj is AudioClip audio) {
                    // Sounds are saved only when some card skin sound reference uses this path;
                    // buff skins are not checked.
                    var cardSkins = cardPool.cardSkinList.Where(s => Array.Exists(s.getAllSoundRefs(), r => r.path == cachePath));
                    if (cardSkins.Count() > 0) {
                        var pathKey = await saveSound(cardPoolId, audio);
                        removeResourcesPathList.Add(cachePath);
                        savedPathResourcePairList.Add(new KeyValuePair<string, Object>(pathKey, audio));
                        foreach (var skin in cardSkins) {
                            foreach (var refs in skin.getAllSoundRefs()) {
                                if (refs.path == cachePath) {
                                    // Each matching sound reference on every affected skin is
                                    // moved to the saved file name.
                                    refs.path = pathKey;
                                }
                            }
                        }
                    }
                }
            }
            // The old relative-path keys go first, then the same objects are stored under their
            // saved names.
            foreach (var resPath in removeResourcesPathList) {
                _externalResourcesCacheDict.Remove(resPath);
            }
            foreach (var pair in savedPathResourcePairList) {
                var pathKey = pair.Key;
                var obj = pair.Value;
                // Identical content gives the same pathKey, so an entry that already exists is
                // kept and not added twice.
                if (!_externalResourcesCacheDict.ContainsKey(pathKey)) {
                    _externalResourcesCacheDict.Add(pathKey, obj);
                }
            }
        }
        public Task<string> saveResourceBytes(long cardPoolId, byte[] bytes, ResourceType type, string extension) {
            // The content hash names the file, so identical bytes always map to one file name.
            var hash = calcHashString(bytes);
            return saveResourceBytes(cardPoolId, bytes, type, hash, extension);
        }
        public async Task<string> saveResourceBytes(long cardPoolId, byte[] bytes, ResourceType type, string hash, string extension) {
            var fileName = $"{hash}.{extension}";
            var cardPoolRef = getLocalCardPoolReference(cardPoolId);
            var cardPoolInfo = getCardPoolInfo(cardPoolRef);
            // The file is written to the pool's resource directory for its type, the same place
            // getFullResourcePath resolves bare file names to.
            var cachePath = Path.Combine(getCardPoolResourceDirectory(cardPoolInfo, type), fileName);
            // An existing file is not rewritten, so saving the same bytes twice costs one write.
            if (!game.fileManager.isFileExist(cachePath)) {
                await game.fileManager.saveFile(cachePath, bytes);
                Debug.Log($"另存为资源{fileName}成功");
            }
            // Only the file name is returned. Callers store it as a relative path, and
            // getFullResourcePath joins it with the directory later.
            return fileName;
        }
        public string getExternalResourceDirectory(ResourceType resourceType) {
            // Both helpers root paths at _persistentDataPath under the type's directory name,
            // without touching any pool.
            return Path.Combine(_persistentDataPath, getResourceDirectoryName(resourceType));
        }
        public string getExternalResourcePath(ResourceType resourceType, string path) {
            return Path.Combine(_persistentDataPath, getResourceDirectoryName(resourceType), path);
        }
        /// <summary>
        /// 资源路径只能使用相对路径，这里将根据提供的相对路径返回可用于访问资源的路径。
        /// </summary>
        /// <param name="cardPoolRef">要查找路径的卡池</param>
        /// <param name="resourceType">资源类型</param>
        /// <param name="relativePath">相对路径，相对路径包含文件名和一级。例如，绝对路径为 A/B/C/D/F.png 则相对路径 C/D/F.png。</param>
        /// <returns>访问资源的路径</returns>
        public string getFullResourcePath(ICardPoolReference cardPoolRef, ResourceType resourceType, string relativePath) {
            CardPoolInfo cardPoolInfo;
            // 执行这行表明调用来源来自创建卡池时的情况
            if (isCreatingCardPool(cardPoolRef)) {
                // A pool being created has no registered info yet, so the pending info is used
                // instead.
                cardPoolInfo = _creatingCardPoolInfo;
            } else {
                cardPoolInfo = getCardPoolInfo(cardPoolRef);
            }
            // Unknown pools give null, which loadResource turns into its default value.
            if (cardPoolInfo == null) {
                return null;
            }
            var cardPoolSpecPath = game.card.getCardPoolPath(cardPoolInfo);
            // 若该卡池导入自游戏本体路径，并且图像路径不包含导入自游戏本体标识，则自动添加导入自游戏本体标识
            if (
                cardPoolSpecPath != null &&
                PathExtensions.isStreamingAssetsPath(cardPoolSpecPath, out _) &&
                !PathExtensions.isStreamingAssetsPath(relativePath, out _) &&
                !PathExtensions.isResourcesPath(relativePath, out _)
            ) {
                // Pools loaded from StreamingAssets keep their resources there as well, so an
                // unmarked path gets the "sa:" mark and the type folder. For example, texture
                // "a.png" becomes "sa:" plus the texture folder joined with "a.png".
                return "sa:" + Path.Combine(getResourceDirectoryName(resourceType), relativePath);
            }
            // Paths that already carry a StreamingAssets or Resources mark are joined with the
            // pool directory as they are.
            return Path.Combine(getCardPoolResourceDirectory(cardPoolInfo, resourceType), relativePath);
        }
        public string getCardPoolResourceDirectory(CardPoolInfo cardPoolInfo, ResourceType resourceType) {
            var cardPoolDir = getCardPoolDirectory(cardPoolInfo);
            // A pool may name its own texture or sound folder, which then sits inside the pool
            // directory.
            var specDirName = getCardPoolSpecifiedResourceDir(cardPoolInfo, resourceType);
            if (!string.IsNullOrEmpty(specDirName)) {
                return Path.Combine(cardPoolDir, specDirName);
            }
            var directoryName = getResourceDirectoryName(resourceType);
            // With no folder named, the type folder sits next to the pool, inside the directory
            // that contains cardPoolDir.
            return Path.Combine(Path.GetDirectoryName(cardPoolDir), directoryName);
        }
        private T loadResourceAsset<T>(string path) where T : Object {
            return Resources.Load<T>(path);
        }
        private async Task<byte[]> loadStreamingAssetBytes(string path) {
            try {
                try {
                    return await game.fileManager.readStreamingBinaryFile(path);
                } catch (FileNotFoundException) {
                    // When a file is missing, the read is retried once with png and jpg swapped,
                    // so a re-encoded image is still found.
                    if (path.EndsWith(".png")) {
                        return await game.fileManager.readStreamingBinaryFile(path.Replace(".png", ".jpg"));
                    } else if (path.EndsWith(".jpg")) {
                        return await game.fileManager.readStreamingBinaryFile(path.Replace(".jpg", ".png"));
                    } else {
                        // Other missing files are rethrown to the outer handler.
                        throw;
                    }
                }
            } catch (Exception ex) {
                // Every failure, a failed retry included, is logged and turned into null, so
                // callers see no exception.
                Debug.LogError($"加载流文件中的资源{path}失败：{ex}");
            }
            return null;
        }
        private async Task<byte[]> loadExternalBytes(string path) {
            var fileManager = game.fileManager;
            // A path is treated as absolute when Path.GetFullPath leaves it unchanged. Otherwise
            // it is looked up relative to the persistent data folder.
            if (Path.GetFullPath(path) == path && fileManager.isFileExist(path)) {// 如果提供了绝对路径就直接加载
                return await fileManager.readBinaryFile(path);
            } else if (fileManager.isPersistentFileExist(path)) {
                return await fileManager.readPersistentBinaryFile(path);
            }
            // A missing file is logged as a warning and returns null.
            Debug.LogWarning($"未找到路径为{path}的资源。");
            return null;
        }
        private async Task<byte[]> loadCacheBytes(ResourceType type, string resourceId) {
            return await game.cache.ReadCache(type, resourceId);
        }
        private string getResourceDirectoryName(ResourceType resourceType) {
            switch (resourceType) {
                case ResourceType.CardPool:
                return cardPoolDirName;
                case ResourceType.Sound:
                return soundDirName;
                case ResourceType.Texture:
                return textureDirName;
                // Other types have no folder name. Path.Combine throws on null, so callers that
                // build paths support only these types.
                default:
                return null;
            }
        }
        private string getCardPoolSpecifiedResourceDir(CardPoolInfo cardPoolInfo, ResourceType resourceType) {
            switch (resourceType) {
                case ResourceType.Texture:
                return cardPoolInfo.texturesDir;
                case ResourceType.Sound:
                return cardPoolInfo.soundsDir;
            }
            // Sound and texture are the only types a pool can place in its own folder; others use
            // the default layout.
            return null;
        }


        // GeneratedRuleLogic/GameLogic相关
        /// <summary>
        /// 创建指定卡池的规则逻辑，并为其分配ID
        /// </summary>
        public GeneratedRuleGameLogic createRuleGameLogic(long cardPoolId, GameRuleLogicType type) {
            var poolRef = getLocalCardPoolReference(cardPoolId);
            if (tryGetCardPool(poolRef, out var cardPool)) {
                var ruleLogicList = cardPool.ruleLogicList;
                // The new id is one above the largest in the pool, and never below 1. For example,
                // ids {3, 7} give 8, and an empty pool gives 1.
                var maxId = Math.Max(0, ruleLogicList.Count > 0 ? ruleLogicList.Max(def => def.id) : 0);
                var actionGraph = new ActionGraph();
                // Each new graph starts with only an entry node, whose id is 1.
                actionGraph.addNode(new GameRuleEntryNode() { id = 1, graph = actionGraph });
                // The logic is not added to the pool here, so two creations before addRuleLogic
                // receive the same id.
                return new GeneratedRuleGameLogic(type) {
                    cardPoolId = cardPoolId,
                    id = maxId + 1,
                    graph = actionGraph,
                };
            }
            return null;
        }
        /// <summary>
        /// 创建指定卡池的事件规则逻辑，并为其分配ID
        /// </summary>
        public GeneratedRuleEventLogic createRuleEventLogic(long cardPoolId, EventTriggerTime time) {
            var poolRef = getLocalCardPoolReference(cardPoolId);
            if (tryGetCardPool(poolRef, out var cardPool)) {
                var ruleLogicList = cardPool.ruleLogicList;
                var maxId = Math.Max(0, ruleLogicList.Count > 0 ? ruleLogicList.Max(def => def.id) : 0);
                var actionGraph = new ActionGraph();
                // Same id rule as createRuleGameLogic, but the graph starts with an event entry
                // node and the logic is tied to a trigger time.
                actionGraph.addNode(new EventRuleEntryNode() { id = 1, graph = actionGraph });
                return new GeneratedRuleEventLogic(time) {
                    cardPoolId = cardPoolId,
                    id = maxId + 1,
                    graph = actionGraph,
                };
            }
            return null;
        }
        /// <summary>
        /// 深拷贝并返回规则逻辑，新的规则逻辑使用指定的卡池ID。
        /// </summary>
        /// <param name="cardPoolId">卡池ID</param>
        /// <param name="logic">要克隆的规则逻辑</param>
        /// <returns>克隆后的规则逻辑</returns>
        public GeneratedRuleLogic cloneRuleLogic(long cardPoolId, GeneratedRuleLogic logic) {
            // The deep copy runs through serialization to JSON and back, so no object is shared
            // with the source.
            var serLogic = JsonHelper.fromJson<SerializableGeneratedRuleLogic>(JsonHelper.toJson(SerializeHelper.ToSerializable(logic), false));
            var definer = getLocalNodeDefiner();
            var newLogic = serLogic.deserialize(definer);
            // Only the pool id changes; the id and graph come from the source as they are.
            newLogic.cardPoolId = cardPoolId;
            return newLogic;
        }
        /// <summary>
        /// 向指定卡池中添加一个自己创建的规则逻辑
        /// </summary>
        /// <param name="cardPoolId">指定的卡池</param>
        /// <param name="ruleLogic">自己创建的规则逻辑</param>
        public void addRuleLogic(long cardPoolId, GeneratedRuleLogic ruleLogic) {
            var poolRef = getLocalCardPoolReference(cardPoolId);
            if (tryGetCardPool(poolRef, out var cardPool)) {
                // The logic is added whatever its id, and nothing happens when the pool is not
                // found.
                cardPool.ruleLogicList.Add(ruleLogic);
            }
        }
        /// <summary>
        /// 移除指定的规则逻辑
        /// </summary>
        /// <param name="ruleLogic">要移除的规则逻辑</param>
        /// <returns>是否成功移除了指定的规则逻辑</returns>
        public bool removeRuleLogic(GeneratedRuleLogic ruleLogic) {
            if (ruleLogic == null) return false;
            // The owning pool is found from the logic's own cardPoolId, so a logic whose
            // cardPoolId was changed after adding is looked for in the wrong pool.
            var poolRef = getLocalCardPoolReference(ruleLogic.cardPoolId);
            if (tryGetCardPool(poolRef, out var cardPool)) {
                return cardPool.ruleLogicList.Remove(ruleLogic);
            }
            return false;
        }
        /// <summary>
        /// 移除指定ID的规则逻辑
        /// </summary>
        /// <param name="cardPoolId">指定的卡池ID</param>
        /// <param name="id">规则定义的ID</param>
        /// <returns>是否成功移除了指定的规则逻辑</returns>
        public bool removeRuleLogic(long cardPoolId, int id) {
            // Lookup and removal both go through the local pool for cardPoolId.
            var rule = getLocalRuleLogic(cardPoolId, id);
            if (rule == null) {
                return false;
            }
            return removeRuleLogic(rule);
        }
        /// <summary>
        /// 获取指定卡池中的规则逻辑
        /// </summary>
        /// <param name="poolRef">要查找的卡池</param>
        /// <param name="id">规则逻辑的ID</param>
        /// <returns>找到的规则逻辑，如果不存在则返回null</returns>
        public GeneratedRuleLogic getRuleLogic(ICardPoolReference poolRef, int id) {
            if (tryGetCardPool(poolRef, out var cardPool)) {
                // Returns the first logic with that id.
                return cardPool.ruleLogicList.Find(g => g.id == id);
            }
            return null;
        }
        /// <summary>
        /// 获取指定本地卡池中的规则逻辑
        /// </summary>
        /// <param name="poolId">要查找的卡池ID</param>
        /// <param name="id">规则逻辑的ID</param>
        public GeneratedRuleLogic getLocalRuleLogic(long poolId, int id) {
            var cardPoolRef = getLocalCardPoolReference(poolId);
            return getRuleLogic(cardPoolRef, id);
        }
        /// <summary>
        /// 获取指定的规则逻辑
        /// </summary>
        /// <param name="ruleRef">指定的规则逻辑引用</param>
        /// <returns>找到的规则逻辑，如果不存在则返回null</returns>
        public GeneratedRuleLogic getLocalRuleLogic(DefineReference ruleRef) {
            if (ruleRef == null) return null;
            // Null references give null without a lookup.
            return getLocalRuleLogic(ruleRef.cardPoolId, ruleRef.defineId);
        }
        /// <summary>
        /// 获取指定卡池中的所有规则逻辑
        /// </summary>
        /// <param name="cardPoolRef">指定的卡池</param>
        /// <returns>卡池中的所有规则逻辑数组</returns>
        public GeneratedRuleLogic[] getRuleLogics(ICardPoolReference cardPoolRef) {
            if (tryGetCardPool(cardPoolRef, out var cardPool)) {
                // Copies the list, so changing the result does not change the pool.
                return cardPool.ruleLogicList.ToArray();
            }
            // A missing pool gives an empty array, not null.
            return new GeneratedRuleLogic[0];
        }
        /// <summary>
        /// 获取指定本地卡池中的所有规则逻辑
        /// </summary>
        /// <param name="cardPoolId">指定的本地卡池ID</param>
        /// <returns>卡池中的所有规则逻辑数组</returns>
        public GeneratedRuleLogic[] getLocalRuleLogics(long cardPoolId) {
            var cardPoolRef = getLocalCardPoolReference(cardPoolId);
            return getRuleLogics(cardPoolRef);
        }
        /// <summary>
        /// 从所有卡池中获取规则逻辑
        /// <param name="includedCardPools">要包含的卡池引用列表，如果提供了，则只包含这些卡池中的规则逻辑</param>
        /// </summary>
        /// <returns>所有找到的规则逻辑数组</returns>
        public GeneratedRuleLogic[] getAllRuleLogics(params ICardPoolReference[] includedCardPools) {
            var result = new List<GeneratedRuleLogic>();
            // A null or empty list gives an empty array. Results are joined in the order the pools
            // are given.
            if (includedCardPools != null) {
                foreach (var cardPoolRef in includedCardPools) {
                    result.AddRange(getRuleLogics(cardPoolRef));
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// 从所有本地卡池中获取规则逻辑
        /// <param name="includedCardPools">要包含的卡池引用列表，如果提供了，则只包含这些卡池中的规则逻辑</param>
        /// </summary>
        /// <returns>所有找到的规则逻辑数组</returns>
        public GeneratedRuleLogic[] getAllLocalRuleLogics(params long[] includedCardPools) {
            // Each id is first turned into a local pool reference.
            return getAllRuleLogics(includedCardPools.Select(id => getLocalCardPoolReference(id)).ToArray());
        }
        // 图片/音频处理相关
        /// <summary>
        /// 调用APP提供的方法选择外部音乐
        /// </summary>
        public async Task<AudioClip> selectExternalSound() {
            AudioClip clip = null;
            // Android and iOS use the mobile picker; every other platform uses the desktop one.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                clip = await selectExternalSoundForMobile();
            } else {
                clip = await selectExternalSoundForPC();
            }
            // A null clip is returned as it is, without checks.
            if (clip != null) {
                // Clips over _maxSoundDuration, or with zero samples, are rejected with a
                // translated FormatException.
                if (clip.length > _maxSoundDuration) {
                    throw new FormatException(game.lang._(SOUND_DURATION_OUT_OF_LIMIT, _maxSoundDuration, clip.length));
                }
                if (clip.samples == 0) {
                    throw new FormatException(game.lang._(SOUND_EMPTY));
                }
            }
            return clip;
        }
        public Task<string> saveSound(long cardPoolId, AudioClip audio) {
            // The clip is compressed with the sound manager, and its bytes are saved under their
            // hash with _opusExtension, so parseResource later decompresses them.
            var bytes = game.seManager.Compress(audio);
            return saveResourceBytes(cardPoolId, bytes, ResourceType.Sound, _opusExtension);
        }
    }
}
