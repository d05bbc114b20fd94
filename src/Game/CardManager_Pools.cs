using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Controllers;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using TouhouHeartstone;
using UI;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The card manager's pool lifecycle (discover, load, create, save, remove), its lookups and its copy helpers.
    /// Local pools live in files under the persistent data folder (or the streaming assets, marked "sa:"), keyed by
    /// path; their contents are keyed by reference (id and edit time). The pool being created has no file and
    /// version 0 until it is saved. Cached pools are workshop pools read from the download cache.
    /// </summary>
    public partial class CardManager : Manager
    {
        public event Action cardPoolFixed;
        public string cardPoolDirName => _cardPoolDirName;
        public string cardPoolFilePostfix => _cardPoolFilePostfix;
        /// <summary>The built-in pool's actions: the library's node methods, by their attribute ids.</summary>
        public ActionDefine[] builtinActionDefines => _builtinActionDefines ??= MethodActionDefine.loadFrom(typeof(EffectEditorLibrary)).Values.ToArray();
        static ActionDefine[] _builtinActionDefines;

        void Awake()
        {
            _persistentDataPath = Application.persistentDataPath;
            JsonHelper.init();
            onAwake_CardPool();
            onAwake_Keywords();
            onAwake_Sprite();
            _ = loadAllCardPoolInfosAsync();
        }

        #region Discover and load
        /// <summary>Reads the info of every pool file in the pool folders, the built-in one in the streaming assets first.</summary>
        public async Task loadAllCardPoolInfosAsync()
        {
            prepareCardpoolDir();
            _localCardPoolInfoDict.Clear();
            var paths = game.fileManager.getStreamingFiles(cardPoolDirName, "*." + cardPoolFilePostfix).Select(p => "sa:" + p)
                .Concat(game.fileManager.getFiles(Path.Combine(_persistentDataPath, cardPoolDirName), "*." + cardPoolFilePostfix))
                .Concat(game.fileManager.getFiles(game.pve.getCardPoolFileDirectory(), "*." + cardPoolFilePostfix));
            foreach (var path in paths.ToArray())
            {
                try
                {
                    await loadLocalCardPoolInfoAsync(path);
                }
                catch (Exception e)
                {
                    Debug.LogError($"读取卡池{path}的信息失败：{e}");
                }
            }
            foreach (var poolRef in _localCardPoolDict.Keys.Where(r => !isCreatingCardPool(r) && getCardPoolPath(r) == null).ToArray())
                _localCardPoolDict.Remove(poolRef);
        }

        /// <summary>Reads a pool file's info only; contents loaded for an older version of the pool are dropped.</summary>
        public async Task loadLocalCardPoolInfoAsync(string path)
        {
            Controllers.CardPoolInfo info;
            using (var stream = path.isStreamingAssetsPath(out _) ? await game.fileManager.getStreamingFileStreamAsync(path) : await game.fileManager.getFileStreamAsync(path))
                info = readCardPoolInfo(stream);
            forgetLocalCardPool(info.cardPoolId);
            _localCardPoolInfoDict[path] = info;
        }

        Controllers.CardPoolInfo readCardPoolInfo(Stream stream)
        {
            var header = new byte[5];
            stream.Read(header, 0, header.Length);
            if (checkCardPoolHeaderBytes(header))
            {
                var data = new byte[BitConverter.ToInt16(header, 2)];
                stream.Read(data, 0, data.Length);
                return parseCardPoolInfoBytes(data);
            }
            stream.Position = 0;
            using (var reader = new StreamReader(stream))
            {
                if (!JsonHelper.isInited)
                    JsonHelper.init();
                return parseCardPoolInfo(reader.ReadLine());
            }
        }

        /// <summary>Reads a pool file and keeps its info and contents; throws FormatException when the file can't be read.</summary>
        public async Task loadLocalCardPool(string path)
        {
            var (info, pool) = await parseCardPoolFile(path);
            if (info.cardPoolId == STANDARD_POOL_ID)
                importCardPoolI18n(info, pool);
            forgetLocalCardPool(info.cardPoolId);
            _localCardPoolInfoDict[path] = info;
            _localCardPoolDict[info.ToReference()] = pool;
        }

        void forgetLocalCardPool(long cardPoolId)
        {
            foreach (var pair in _localCardPoolInfoDict.Where(p => p.Value.cardPoolId == cardPoolId).ToArray())
                _localCardPoolInfoDict.Remove(pair.Key);
            foreach (var poolRef in _localCardPoolDict.Keys.Where(r => r.CardPoolID == cardPoolId && !isCreatingCardPool(r)).ToArray())
                _localCardPoolDict.Remove(poolRef);
        }

        /// <summary>A workshop pool from the download cache; one already read is given again unless forceReload.</summary>
        public async Task<(Controllers.CardPoolInfo, CardPool)> loadCachedCardPool(long cardPoolId, int version, bool forceReload = false)
        {
            var poolRef = new CardPoolReference(cardPoolId, version);
            var resId = CardPoolReference.GetResourceID(cardPoolId, version);
            if (!forceReload && _cachedCardPoolInfoDict.TryGetValue(resId, out var cachedInfo) && _cachedCardPoolDict.TryGetValue(poolRef, out var cachedPool))
                return (cachedInfo, cachedPool);
            var bytes = await game.cache.ReadCache(ResourceType.CardPool, resId);
            using (var stream = new MemoryStream(bytes))
            {
                var (info, pool) = parseCardPoolStream(stream);
                _cachedCardPoolInfoDict[resId] = info;
                _cachedCardPoolDict[poolRef] = pool;
                return (info, pool);
            }
        }

        /// <summary>The pool's info and contents, read from its file or the download cache when not yet read; (null, null) for an unknown pool.</summary>
        public async Task<(Controllers.CardPoolInfo, CardPool)> getOrLoadCardPool(ICardPoolReference cardPoolRef, bool trySetCardPoolType = true)
        {
            if (cardPoolRef == null)
                return (null, null);
            if (tryGetCardPool(cardPoolRef, out var pool))
                return (getCardPoolInfo(cardPoolRef), pool);
            var path = getCardPoolPath(cardPoolRef);
            if (path != null)
            {
                await loadLocalCardPool(path);
                return tryGetCardPool(cardPoolRef, out pool) ? (getCardPoolInfo(cardPoolRef), pool) : (null, null);
            }
            if (game.cache.FileExists(ResourceType.CardPool, CardPoolReference.GetResourceID(cardPoolRef.CardPoolID, cardPoolRef.CardPoolVersion)))
                return await loadCachedCardPool(cardPoolRef.CardPoolID, cardPoolRef.CardPoolVersion);
            return (null, null);
        }

        public void prepareCardpoolDir()
        {
            Directory.CreateDirectory(Path.Combine(_persistentDataPath, cardPoolDirName));
            Directory.CreateDirectory(Path.Combine(_persistentDataPath, textureDirName));
            Directory.CreateDirectory(Path.Combine(_persistentDataPath, soundDirName));
        }
        #endregion

        #region Create, save, remove
        /// <summary>Starts a new, empty pool with an id no local pool has; it replaces any pool still being created.</summary>
        public void createCardPool(out Controllers.CardPoolInfo cardPoolInfo, out CardPool cardPool)
        {
            deleteCreatingCardPool();
            long id = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), getAllCardPoolInfos().Select(i => i.cardPoolId).DefaultIfEmpty(0).Max() + 1);
            cardPoolInfo = new Controllers.CardPoolInfo()
            {
                cardPoolId = id,
                versionNumber = CURRENT_CARD_POOL_VERSION,
                cardPoolNameKey = "新卡池",
            };
            cardPool = new CardPool();
            _creatingCardPoolInfo = cardPoolInfo;
            _localCardPoolDict[cardPoolInfo.ToReference()] = cardPool;
        }

        public void deleteCreatingCardPool()
        {
            if (_creatingCardPoolInfo == null)
                return;
            _localCardPoolDict.Remove(_creatingCardPoolInfo.ToReference());
            _creatingCardPoolInfo = null;
        }

        /// <summary>Forgets the pool and deletes its file; built-in and streaming-asset pools are left alone.</summary>
        public void removeCardPool(ICardPoolReference cardPoolRef)
        {
            if (cardPoolRef == null)
                return;
            if (isCreatingCardPool(cardPoolRef))
            {
                deleteCreatingCardPool();
                return;
            }
            var path = getCardPoolPath(cardPoolRef);
            if (path == null || path.isStreamingAssetsPath(out _))
                return;
            game.fileManager.deleteFile(path);
            forgetLocalCardPool(cardPoolRef.CardPoolID);
        }

        /// <summary>
        /// Saves a local pool: picked images and sounds go into the resource folders, the pool gets a new version
        /// (its edit time) and the current format, and is written to its file (a new file named after the pool
        /// for the pool being created). False for a pool that isn't loaded or can't be written.
        /// </summary>
        public async Task<bool> saveCardPool(Controllers.CardPoolInfo cardPoolInfo)
        {
            if (cardPoolInfo == null || !tryGetCardPool(cardPoolInfo, out var cardPool))
                return false;
            bool creating = isCreatingCardPool(cardPoolInfo);
            var path = creating ? allocCardPoolPathByName(cardPoolInfo) : getCardPoolPath(cardPoolInfo);
            if (path == null || path.isStreamingAssetsPath(out _))
                return false;
            await saveExternalResources(cardPoolInfo, cardPool);
            _localCardPoolDict.Remove(cardPoolInfo.ToReference());
            cardPoolInfo.editTime = Math.Max(cardPoolInfo.editTime + 1, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            cardPoolInfo.versionNumber = CURRENT_CARD_POOL_VERSION;
            if (creating)
                _creatingCardPoolInfo = null;
            await saveCardPoolFileOnly(cardPoolInfo, cardPool, path);
            _localCardPoolInfoDict[path] = cardPoolInfo;
            _localCardPoolDict[cardPoolInfo.ToReference()] = cardPool;
            return true;
        }

        /// <summary>Writes the pool file in the binary form (the text form in the editor, where it is read by people too).</summary>
        public Task saveCardPoolFileOnly(Controllers.CardPoolInfo cardPoolInfo, CardPool cardPool, string path)
        {
            var seriInfo = new SerializableCardPoolInfo(cardPoolInfo);
            var seriPool = new SerializableCardPool(cardPool);
            return Application.isEditor ? saveSerializableCardPoolToJson(path, seriInfo, seriPool) : saveSerializableCardPoolToBytes(path, seriInfo, seriPool);
        }
        #endregion

        #region Lookups
        public bool tryGetCardPool(ICardPoolReference cardPoolRef, out CardPool cardPool)
        {
            cardPool = null;
            if (cardPoolRef == null)
                return false;
            var key = cardPoolRef.ToReference();
            return _localCardPoolDict.TryGetValue(key, out cardPool) || _cachedCardPoolDict.TryGetValue(key, out cardPool);
        }

        public bool tryGetLocalCardPool(long cardPoolId, out CardPool cardPool) => tryGetCardPool(getLocalCardPoolReference(cardPoolId), out cardPool);

        public CardPool getLocalCardPool(long cardPoolId) => tryGetLocalCardPool(cardPoolId, out var pool) ? pool : null;

        public bool isCreatingCardPool(long cardPoolId) => _creatingCardPoolInfo != null && _creatingCardPoolInfo.cardPoolId == cardPoolId;

        public bool isCreatingCardPool(ICardPoolReference cardPoolRef) => cardPoolRef != null && isCreatingCardPool(cardPoolRef.CardPoolID) && cardPoolRef.CardPoolVersion == _creatingCardPoolInfo.editTime;

        public Controllers.CardPoolInfo getCardPoolInfo(ICardPoolReference cardPoolRef)
        {
            if (cardPoolRef == null)
                return null;
            if (isCreatingCardPool(cardPoolRef))
                return _creatingCardPoolInfo;
            return _localCardPoolInfoDict.Values.Concat(_cachedCardPoolInfoDict.Values).FirstOrDefault(i => CardPoolReferenceHelper.CompareCardPool(i, cardPoolRef));
        }

        public Controllers.CardPoolInfo getCardPoolInfo(string path) => path != null && _localCardPoolInfoDict.TryGetValue(path, out var info) ? info : null;

        public Controllers.CardPoolInfo getLocalCardPoolInfo(long cardPoolId)
        {
            return getLocalCardPoolInfos().FirstOrDefault(i => i.cardPoolId == cardPoolId);
        }

        /// <summary>The infos of the pool files, and of the pool being created.</summary>
        public IEnumerable<Controllers.CardPoolInfo> getLocalCardPoolInfos()
        {
            var infos = _localCardPoolInfoDict.Values.ToList();
            if (_creatingCardPoolInfo != null)
                infos.Add(_creatingCardPoolInfo);
            return infos;
        }

        public IEnumerable<Controllers.CardPoolInfo> getAllCardPoolInfos() => getLocalCardPoolInfos().Concat(_cachedCardPoolInfoDict.Values).ToArray();

        /// <summary>The path of the pool's file; null for the pool being created and for pools with no file.</summary>
        public string getCardPoolPath(ICardPoolReference cardPoolRef)
        {
            if (cardPoolRef == null)
                return null;
            return _localCardPoolInfoDict.FirstOrDefault(p => CardPoolReferenceHelper.CompareCardPool(p.Value, cardPoolRef)).Key;
        }

        /// <summary>The folder of the pool's file; for the pool being created, the folder it will be saved in.</summary>
        public string getCardPoolDirectory(Controllers.CardPoolInfo cardPoolInfo)
        {
            var path = getCardPoolPath(cardPoolInfo);
            return path == null ? Path.Combine(_persistentDataPath, cardPoolDirName) : Path.GetDirectoryName(path);
        }

        public ICardPoolReference getCardPoolReferenceOfCard(CardDefine card) => card == null ? null : getCardPoolReferenceOfId(card.cardPoolId);

        public ICardPoolReference getCardPoolReferenceOfBuff(BuffDefine buff) => buff == null ? null : getCardPoolReferenceOfId(buff.cardPoolId);

        ICardPoolReference getCardPoolReferenceOfId(long cardPoolId)
        {
            return getLocalCardPoolReference(cardPoolId) ?? _cachedCardPoolInfoDict.Values.FirstOrDefault(i => i.cardPoolId == cardPoolId)?.ToReference();
        }

        public CardSkinData getCardSkin(ICardPoolReference cardPoolRef, int cardId) => getAllCardSkins(cardPoolRef, cardId).FirstOrDefault();

        public IEnumerable<CardSkinData> getAllCardSkins(ICardPoolReference cardPoolRef, int cardId)
        {
            return tryGetCardPool(cardPoolRef, out var pool) ? pool.cardSkinList.Where(s => s.id == cardId).ToArray() : new CardSkinData[0];
        }

        /// <summary>A skin for a new card, with keys of its own for its texts and image.</summary>
        public CardSkinData createSkin(long cardPoolId, int cardId)
        {
            var prefix = $"{cardPoolId}.card.{cardId}.";
            return new CardSkinData() { id = cardId, nameKey = prefix + "name", subnameKey = prefix + "subname", descKey = prefix + "desc", imagePathKey = prefix + "image" };
        }

        public void addCardSkin(long cardPoolId, CardSkinData skin)
        {
            var pool = getLocalCardPool(cardPoolId) ?? throw new KeyNotFoundException($"不存在可编辑的卡池{cardPoolId}");
            pool.cardSkinList.Add(skin);
        }

        public BuffSkin getBuffSkin(ICardPoolReference cardPoolRef, int buffId)
        {
            return tryGetCardPool(cardPoolRef, out var pool) ? pool.buffSkinList.FirstOrDefault(s => s.buffId == buffId) : null;
        }

        public BuffSkin getDefaultBuffSkin(ICardPoolReference cardPoolRef, int buffId) => getBuffSkin(cardPoolRef, buffId);

        public bool tryGetBuffDefine(ICardPoolReference cardPoolRef, int buffId, out BuffDefine buffDefine)
        {
            buffDefine = tryGetCardPool(cardPoolRef, out var pool) ? pool.buffDefineList.FirstOrDefault(b => b.id == buffId) : null;
            return buffDefine != null;
        }

        public ActionDefine getActionDefine(ICardPoolReference cardPoolRef, int actionId)
        {
            IEnumerable<ActionDefine> actions = isBuiltinCardPool(cardPoolRef) ? builtinActionDefines : tryGetCardPool(cardPoolRef, out var pool) ? pool.actionDefineList : null;
            return actions?.FirstOrDefault(a => a.defineId == actionId);
        }

        ActionDefine getActionDefineInEnv(DefineReference actionRef, IEnumerable<ICardPoolReference> env)
        {
            return actionRef == null ? null : getActionDefine(getCardPoolReferenceInEnv(actionRef.cardPoolId, env), actionRef.defineId);
        }

        /// <summary>The event the reference names in its pool; with includeObsolete, one that used to have that name too.</summary>
        EventDefine getEventDefineInEnv(EventReference eventRef, IEnumerable<ICardPoolReference> env, bool includeObsolete)
        {
            if (eventRef == null || !tryGetCardPool(getCardPoolReferenceInEnv(eventRef.cardPoolId, env), out var pool))
                return null;
            return pool.eventDefineList.FirstOrDefault(e => e.eventName == eventRef.eventName)
                ?? (includeObsolete ? pool.eventDefineList.FirstOrDefault(e => e.obsoleteNames != null && e.obsoleteNames.Contains(eventRef.eventName)) : null);
        }

        /// <summary>A template action raises the event named after it.</summary>
        EventReference getEventReferenceOfAction(GeneratedActionDefine actionDefine) => new EventReference(actionDefine.cardPoolId, actionDefine.name);

        public string[] getEffectNames() => _effectTypeNames.Select(n => game.lang._(n)).ToArray();

        public int getEffectTypeIndex(GeneratedEffect effect)
        {
            switch (effect)
            {
                case GeneratedActiveEffect _: return ACTIVE_EFFECT_IDX;
                case GeneratedPassiveEffect _: return PASSIVE_EFFECT_IDX;
                case GeneratedEventEffect _: return EVENT_EFFECT_IDX;
                case GeneratedAura _: return AURA_EFFECT_IDX;
                default: return -1;
            }
        }
        #endregion

        #region Graphs and repairs
        /// <summary>Calls the matching action for each effect of each card and buff, each action define with a graph, and each rule.</summary>
        void iterateActionGraphs(CardPool cardPool, Action<CardDefine, GeneratedEffect> onCardEffect, Action<BuffDefine, GeneratedEffect> onBuffEffect,
            Action<GeneratedActionDefine> onAction, Action<GeneratedRuleLogic> onRule)
        {
            foreach (var card in cardPool.cardDefineList)
                foreach (var effect in card.getGeneratedEffects())
                    onCardEffect(card, effect);
            foreach (var buff in cardPool.buffDefineList.OfType<GeneratedBuffDefine>())
                foreach (var effect in buff.getGeneratedEffects())
                    onBuffEffect(buff, effect);
            foreach (var action in cardPool.actionDefineList.OfType<GeneratedActionDefine>())
                onAction(action);
            foreach (var rule in cardPool.ruleLogicList)
                onRule(rule);
        }

        void onCardPoolFixed() => cardPoolFixed?.Invoke();

        /// <summary>Drops the empty entries a damaged file can leave in the stored lists.</summary>
        void fixSerializableCardPool(SerializableCardPool seriCardPool)
        {
            seriCardPool.cards?.RemoveAll(c => c == null);
            seriCardPool.cardSkins?.RemoveAll(s => s == null);
            seriCardPool.buffs?.RemoveAll(b => b == null);
            seriCardPool.buffSkins?.RemoveAll(s => s == null);
            seriCardPool.ruleLogics?.RemoveAll(r => r == null);
        }

        /// <summary>An image key that names a file by a longer path becomes the file's name, when that file is in the image folder.</summary>
        Task<string> fixImageKey(List<LocalizedResource> resources, string key)
        {
            if (string.IsNullOrEmpty(key) || key.isStreamingAssetsPath(out _) || key.isResourcesPath(out _))
                return Task.FromResult(key);
            var fileName = Path.GetFileName(key);
            if (fileName == key || !isExternalImageExists(fileName))
                return Task.FromResult(key);
            return Task.FromResult(replaceResourceKey(resources, key, fileName));
        }

        /// <summary>An image in the image folder larger than 512 by 512 is shrunk and cropped to it and saved under its new hash name.</summary>
        async Task<string> fixLargeImage(List<LocalizedResource> resources, string key)
        {
            if (string.IsNullOrEmpty(key) || !isExternalImageExists(key))
                return key;
            var texture = new Texture2D(2, 2);
            if (!texture.LoadImage(await game.fileManager.readBinaryFile(getExternalImagePath(key))) || (texture.width <= 512 && texture.height <= 512))
                return key;
            var bytes = ImageConversion.EncodeToJPG(ResizeAndCropImage(texture, 512, 512), 90);
            var fileName = $"{calcHashString(bytes)}.jpg";
            await game.fileManager.saveFile(getExternalImagePath(fileName), bytes);
            return replaceResourceKey(resources, key, fileName);
        }

        static string replaceResourceKey(List<LocalizedResource> resources, string oldKey, string newKey)
        {
            foreach (var res in resources)
            {
                if (res.value == oldKey)
                    res.value = newKey;
                foreach (var lang in res.getAllLanguages())
                    if (res.getTranslation(lang) == oldKey)
                        res.setTranslation(lang, newKey);
            }
            return newKey;
        }
        #endregion

        /// <summary>A buff refers to the cards that its effects refer to.</summary>
        void addReferencedBuff(DefineReference buffRef, ref RelatedCardsContext context)
        {
            var poolRef = getCardPoolReferenceInEnv(buffRef.cardPoolId, context.cardPoolSet);
            if (!tryGetBuffDefine(poolRef, buffRef.defineId, out var buff) || !(buff is GeneratedBuffDefine generated))
                return;
            foreach (var effect in generated.getGeneratedEffects())
                collectEffectReferences(effect, ref context);
        }

        #region Resources
        static bool isPoolFileName(string path)
        {
            return !string.IsNullOrEmpty(path) && !path.isStreamingAssetsPath(out _) && !path.isResourcesPath(out _)
                && !Path.IsPathRooted(path) && Path.GetFileName(path) == path && isHashNamedResource(path);
        }

        /// <summary>The saved image files (hash names in the image folder) of the pool's cover and skins.</summary>
        public static string[] getCardPoolImages(Controllers.CardPoolInfo cardPoolInfo, CardPool cardPool)
        {
            return cardPoolInfo.localizedResources.Concat(cardPool.localizedResourceList).SelectMany(r => r.getAllTranslations(true))
                .Where(isPoolFileName).Distinct().ToArray();
        }

        /// <summary>The saved sound files (hash names in the sound folder) of the pool's card skins.</summary>
        public static string[] getCardPoolSounds(CardPool cardPool)
        {
            return cardPool.cardSkinList.SelectMany(s => s.getAllSoundRefs()).Select(r => r.path).Where(isPoolFileName).Distinct().ToArray();
        }

        public static IEnumerable<(ResourceType, string)> getCardPoolResources(Controllers.CardPoolInfo cardPoolInfo, CardPool cardPool)
        {
            return getCardPoolImages(cardPoolInfo, cardPool).Select(i => (ResourceType.Texture, i))
                .Concat(getCardPoolSounds(cardPool).Select(s => (ResourceType.Sound, s))).ToArray();
        }
        #endregion

        #region Copies
        public CardSkinData[] cloneCardSkins(ICardPoolReference cardPoolRef, int cardId) => getAllCardSkins(cardPoolRef, cardId).Select(s => s.Clone()).ToArray();

        public GeneratedBuffDefine cloneBuffDefine(BuffDefine define)
        {
            var serializable = JsonHelper.fromJson<SerializableBuffDefine>(JsonHelper.toJson(new SerializableBuffDefine(define), false));
            var clone = serializable.toBuffDefine(getLocalNodeDefiner());
            clone.cardPoolId = define.cardPoolId;
            foreach (var effect in clone.getGeneratedEffects())
            {
                effect.buffDefineRef = clone.getDefineRef();
                effect.cardDefineRef = null;
            }
            return clone;
        }

        public BuffSkin[] cloneBuffSkins(BuffDefine define)
        {
            if (!tryGetCardPool(getCardPoolReferenceOfBuff(define), out var pool))
                return new BuffSkin[0];
            return pool.buffSkinList.Where(s => s.buffId == define.id)
                .Select(s => JsonHelper.fromJson<SerializableBuffSkin>(JsonHelper.toJson(new SerializableBuffSkin(s), false)).toSkin()).ToArray();
        }

        public GeneratedActionDefine cloneActionDefine(long cardPoolId, GeneratedActionDefine generated)
        {
            var nodes = generated.actionGraph.nodes.Select(SerializeHelper.ToSerializable).ToList();
            var json = JsonHelper.toJson(nodes, false);
            var clone = new GeneratedActionDefine()
            {
                defineId = generated.defineId,
                cardPoolId = cardPoolId,
                type = generated.type,
                name = generated.name,
            };
            clone.actionGraph = SerializableNode.toGraph(JsonHelper.fromJson<List<SerializableNode>>(json), getLocalNodeDefiner(), graph =>
            {
                clone.actionGraph = graph;
                clone.setPorts(generated.inputs.Where(p => p.type != typeof(ControlInput)).ToArray(), generated.outputs.Where(p => p.type != typeof(ControlInput)).ToArray());
            });
            return clone;
        }

        /// <summary>Copies a buff into a local pool under a new id, with its skins and the texts they use.</summary>
        public BuffDefine pasteBuffDefine(long cardPoolId, BuffDefine define)
        {
            var pool = getLocalCardPool(cardPoolId) ?? throw new KeyNotFoundException($"不存在可编辑的卡池{cardPoolId}");
            var sourcePool = getLocalCardPool(define.cardPoolId);
            var skins = cloneBuffSkins(define);
            var buff = cloneBuffDefine(define);
            buff.cardPoolId = cardPoolId;
            buff.id = pool.buffDefineList.Select(b => b.id).DefaultIfEmpty(0).Max() + 1;
            foreach (var effect in buff.getGeneratedEffects())
                effect.buffDefineRef = buff.getDefineRef();
            pool.buffDefineList.Add(buff);
            foreach (var skin in skins)
            {
                skin.buffId = buff.id;
                foreach (var key in new[] { skin.nameKey, skin.descKey })
                {
                    var text = sourcePool?.getLocalizedString(key);
                    if (text != null && pool.getLocalizedString(key) == null)
                        pool.localizedStringList.Add(text.Clone());
                }
                var image = LocalizeHelper.getLocalizedObject<string, LocalizedResource>(sourcePool?.localizedResourceList, skin.imagePathKey);
                if (image != null && LocalizeHelper.getLocalizedObject<string, LocalizedResource>(pool.localizedResourceList, skin.imagePathKey) == null)
                    pool.localizedResourceList.Add(image.Clone());
                pool.buffSkinList.Add(skin);
            }
            return buff;
        }
        #endregion
    }
}
