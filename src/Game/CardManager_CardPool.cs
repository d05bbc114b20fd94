/*
 * Finds card pool references, reads card pool files in several format versions, writes them back
 * in a headed binary layout, and repairs node data in loaded pools. A binary file starts with five
 * header bytes: two marker bytes, a 16-bit length for the info block, and one more byte. The info
 * block and the pool body follow, and both are decoded with JsonHelper.fromBytes. A file without
 * the markers is read as text lines: the first line holds the pool info, and that info's version
 * fields choose the parser for the rest. Checks for whether a pool is local or hidden combine the
 * builtin and innate id sets, the pool being created, and path prefixes under the persistent data,
 * editor and PvE directories. getObsoleteNodeHints and fixCardPool both walk every action graph
 * through iterateActionGraphs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TouhouCardEngine;
using UnityEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;
using TouhouHeartstone;
using UI;
using HSVPicker;
using System.IO;
using TouhouCardEngineDebug;
using MessagePack;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using UMath;
using MukioI18n;
using Game.Defines;

namespace Game
{
    using Controllers;

    public partial class CardManager
    {
        #region 属性

        /// <summary>
        /// A null set returns null before the builtin check, so even the builtin id gets null in
        /// that case. Otherwise the builtin id returns the shared builtinCardPoolReference, and any
        /// other id is matched against the set's CardPoolID and converted with ToReference.
        /// </summary>
        public ICardPoolReference getCardPoolReferenceInEnv(long cardPoolId, IEnumerable<ICardPoolReference> set)
        {
            if (set == null)
                return null;
            if (isBuiltinCardPool(cardPoolId))
                return builtinCardPoolReference;
            // If several entries share the id, the first one in the set's enumeration order wins.
            var foundReference = set.FirstOrDefault(p => p.CardPoolID == cardPoolId);
            if (foundReference != null)
                return foundReference.ToReference();
            return null;
        }

        /// <summary>
        /// 获取本地的卡池引用
        /// <para>
        /// <br/>包含关系： <see cref="ICardPoolInfo"/> <see cref="ICardPoolReference"/> 
        /// </para>
        /// <para>
        /// 约定： 
        /// <br/>1. cardPoolVersion 等于 cardPoolEditTime
        /// </para>
        /// </summary>
        public ICardPoolReference getLocalCardPoolReference(long cardPoolId)
        {
            // The pool being created gets a fresh reference with version 0, and this check runs
            // before the builtin and local lookups.
            if (isCreatingCardPool(cardPoolId))
                return new CardPoolReference(cardPoolId, 0);
            if (isBuiltinCardPool(cardPoolId))
                return builtinCardPoolReference;
            // The dictionary is scanned by value on cardPoolId, not looked up by key, so its keys
            // do not need to be pool ids; null means no local info has this id.
            var cardPoolInfo = _localCardPoolInfoDict.Values.FirstOrDefault(p => p.cardPoolId == cardPoolId);
            if (cardPoolInfo == null)
                return null;
            return cardPoolInfo.ToReference();
        }

        /// <summary>
        /// 获取所有卡池引用
        /// <para>
        /// <br/>包含关系： <see cref="ICardPoolInfo"/> <see cref="ICardPoolReference"/> 
        /// </para>
        /// <para>
        /// 约定： 
        /// <br/>1. cardPoolVersion 等于 cardPoolEditTime
        /// </para>
        /// </summary>
        public ICardPoolReference[] getAllCardPoolReferences()
        {
            // Each info becomes a reference through ToReference, in the order getAllCardPoolInfos
            // returns them.
            return getAllCardPoolInfos().Select(i => i.ToReference()).ToArray();
        }

        /// <summary>
        /// 获取本地卡池引用
        /// <para>
        /// <br/>包含关系： <see cref="ICardPoolInfo"/> <see cref="ICardPoolReference"/> 
        /// </para>
        /// <para>
        /// 约定： 
        /// <br/>1. cardPoolVersion 等于 cardPoolEditTime
        /// </para>
        /// </summary>
        public ICardPoolReference[] getLocalCardPoolReferences()
        {
            // Same mapping as getAllCardPoolReferences, but only over getLocalCardPoolInfos.
            return getLocalCardPoolInfos().Select(i => i.ToReference()).ToArray();
        }


        /// <summary>
        /// 返回 <paramref name="cardPool"/> 中存在的过时的节点所在的ID
        /// </summary>
        /// <param name="cardPool"></param>
        /// <returns></returns>
        public ObsoleteNodeHintInfo[] getObsoleteNodeHints(CardPool cardPool)
        {
            // Whether two nodes with identical hint data collapse into one entry depends on how
            // ObsoleteNodeHintInfo defines equality.
            var hints = new HashSet<ObsoleteNodeHintInfo>();
            // For each card, every graph in its generated effect is scanned. Node types that
            // cannot be resolved by name, or that lack OBSOLETENODEAttribute, are skipped. Only
            // cardId is filled, so the other id fields stay at their defaults.
            Action<CardDefine, GeneratedEffect> iterateCard = (def, gen) =>
            {
                foreach (var graph in gen.actionGraphList)
                {
                    foreach (var node in graph.nodeList)
                    {
                        var type = GraphTypes.getTypeByName(node.TypeName);
                        if (type == null)
                            continue;
                        // Passing true for inherit means a node type also counts as obsolete when
                        // the attribute sits on one of its base classes.
                        var attr = type.GetCustomAttributes(typeof(OBSOLETENODEAttribute), true);
                        if (attr.Length == 0)
                            continue;
                        // If a type has several matching attributes, only the first one's hint is
                        // reported.
                        var firstAttr = (OBSOLETENODEAttribute)attr[0];
                        var info = new ObsoleteNodeHintInfo()
                        {
                            cardId = def.id,
                            nodeName = node.title,
                            nodeType = TypeSerializer.Serialize(type),
                            obsoleteHint = firstAttr.obsoleteHint,
                        };
                        hints.Add(info);
                    }
                }
            };
            // Same scan as for cards, but the hint records buffId instead of cardId.
            Action<BuffDefine, GeneratedEffect> iterateBuff = (def, gen) =>
            {
                foreach (var graph in gen.actionGraphList)
                {
                    foreach (var node in graph.nodeList)
                    {
                        var type = GraphTypes.getTypeByName(node.TypeName);
                        if (type == null)
                            continue;
                        var attr = type.GetCustomAttributes(typeof(OBSOLETENODEAttribute), true);
                        if (attr.Length == 0)
                            continue;
                        var firstAttr = (OBSOLETENODEAttribute)attr[0];
                        var info = new ObsoleteNodeHintInfo()
                        {
                            buffId = def.id,
                            nodeName = node.title,
                            nodeType = TypeSerializer.Serialize(type),
                            obsoleteHint = firstAttr.obsoleteHint,
                        };
                        hints.Add(info);
                    }
                }
            };
            // An action define holds one graph rather than a list, and the hint is keyed by
            // defineId.
            Action<GeneratedActionDefine> iterateAction = (def) =>
            {
                var graph = def.actionGraph;
                foreach (var node in graph.nodeList)
                {
                    var type = GraphTypes.getTypeByName(node.TypeName);
                    if (type == null)
                        continue;
                    var attr = type.GetCustomAttributes(typeof(OBSOLETENODEAttribute), true);
                    if (attr.Length == 0)
                        continue;
                    var firstAttr = (OBSOLETENODEAttribute)attr[0];
                    var info = new ObsoleteNodeHintInfo()
                    {
                        actionId = def.defineId,
                        nodeName = node.title,
                        nodeType = TypeSerializer.Serialize(type),
                        obsoleteHint = firstAttr.obsoleteHint,
                    };
                    hints.Add(info);
                }
            };
            // The rule logic's nodeList is read directly here, while fixCardPool walks its
            // actionGraphList instead; the hint records ruleId.
            Action<TouhouHeartstone.GeneratedRuleLogic> iterateRuleLogic = (gen) =>
            {
                foreach (var node in gen.nodeList)
                {
                    var type = GraphTypes.getTypeByName(node.TypeName);
                    if (type == null)
                        continue;
                    var attr = type.GetCustomAttributes(typeof(OBSOLETENODEAttribute), true);
                    if (attr.Length == 0)
                        continue;
                    var firstAttr = (OBSOLETENODEAttribute)attr[0];
                    var info = new ObsoleteNodeHintInfo()
                    {
                        ruleId = gen.id,
                        nodeName = node.title,
                        nodeType = TypeSerializer.Serialize(type),
                        obsoleteHint = firstAttr.obsoleteHint,
                    };
                    hints.Add(info);
                }
            };
            // The four callbacks are plain synchronous delegates that iterateActionGraphs calls
            // per definition. The returned array follows the set's enumeration, not any traversal
            // order.
            iterateActionGraphs(cardPool, iterateCard, iterateBuff, iterateAction, iterateRuleLogic);
            return hints.ToArray();
        }

        /// <summary>
        /// Reads the line as SerializableCardPoolInfo and converts it first. Only a
        /// BsonSerializationException falls back to reading the line directly as CardPoolInfo; any
        /// other exception propagates.
        /// </summary>
        public Controllers.CardPoolInfo parseCardPoolInfo(string line)
        {
            try
            {
                return JsonHelper.fromJson<SerializableCardPoolInfo>(line).toInfo();
            }
            catch (BsonSerializationException)
            {
                return JsonHelper.fromJson<Controllers.CardPoolInfo>(line);
            }
        }

        /// <summary>
        /// Dispatches on the first two bytes: the headed binary layout written by
        /// serializeCardPool, or else the line-based text formats. Every decoding error is rethrown
        /// as a FormatException.
        /// </summary>
        public (Controllers.CardPoolInfo, CardPool) parseCardPoolStream(Stream stream)
        {
            Controllers.CardPoolInfo info;
            CardPool pool;
            // The five-byte header is consumed up front on both paths; the text path rewinds
            // afterwards.
            var data = new byte[5];
            stream.Read(data, 0, data.Length);
            if (data.Length == 5 && data[0] == CARD_POOL_VERSION_3_HEADER_BYTE_0 && data[1] == CARD_POOL_VERSION_3_HEADER_BYTE_1)
            {
                // Bytes 2–3 are read with BitConverter, which uses the same machine byte order
                // that serializeCardPool writes with.
                var infoLen = BitConverter.ToInt16(data, 2);
                data = new byte[infoLen];
                stream.Read(data, 0, infoLen);
                try
                {
                    info = JsonHelper.fromBytes<SerializableCardPoolInfo>(data).toInfo();
                }
                catch (Exception ex)
                {
                    throw new FormatException($"反序列化卡池的信息失败：{ex}", ex);
                }
                // The body length is the total length minus the info block minus the five header
                // bytes (3 + 2). For example, a 1000-byte stream with a 200-byte info block leaves
                // a 795-byte body.
                data = new byte[stream.Length - infoLen - 3 - 2];
                stream.Read(data, 0, data.Length);
                try
                {
                    var seriCardPool = JsonHelper.fromBytes<SerializableCardPool>(data);
                    // The serialized pool is patched before conversion, the same as in the v2 text
                    // path.
                    fixSerializableCardPool(seriCardPool);
                    pool = seriCardPool.toCardPool(info.cardPoolId, game, GraphTypes.getTypeByName);
                }
                catch (Exception ex)
                {
                    throw new FormatException($"反序列化卡池{getCardPoolName(info)}失败：{ex}", ex);
                }
            }
            else
            {
                // Disposing the reader also disposes the underlying stream, so the stream cannot
                // be reused after this branch.
                using (var reader = new StreamReader(stream))
                {
                    // Rewinds past the five bytes already read for the header check; this requires
                    // a seekable stream.
                    stream.Position = 0;
                    var lines = new List<string>();
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        lines.Add(line);
                    }
                    try
                    {
                        (info, pool) = parseCardPoolJson(lines.ToArray());
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException($"反序列化卡池失败：{ex}", ex);
                    }
                }
            }
            return (info, pool);
        }

        public (Controllers.CardPoolInfo, CardPool) parseCardPoolJson(string[] lines)
        {
            // JsonHelper is initialised lazily here, because this path can run before anything
            // else has set it up.
            if (!JsonHelper.isInited)
                JsonHelper.init();
            var line = lines[0];
            var info = parseCardPoolInfo(line);
            var cardPoolId = info.cardPoolId;
            if (info.versionNumber >= CARD_POOL_VERSION_2)
            {
                // Lines after the info line are rejoined with "\n" because the body JSON may be
                // spread over several lines.
                var line1 = string.Join("\n", lines.Skip(1));
                var pool = parseCardPool_v2(line1, cardPoolId);
                return (info, pool);
            }
            else if (info.versionNumber >= CARD_POOL_VERSION_1 || info.version >= CARD_POOL_VERSION_0_3)
            {
                var line1 = string.Join("\n", lines.Skip(1));
                var pool = parseCardPool_v1(line1, cardPoolId);
                return (info, pool);
            }
            else if (info.version >= CARD_POOL_VERSION_0_2)
            {
                var line1 = string.Join("\n", lines.Skip(1));
                var pool = parseCardPool_v0_12(line1);
                return (info, pool);
            }
            else if (info.version == CARD_POOL_VERSION_0_1)
            {
                // Version 0_1 keeps its whole body on the second line; any further lines are
                // ignored.
                var pool = parseCardPool_v0_12(lines[1]);
                return (info, pool);
            }
            else
            {
                // The info line is dropped, so index 0 inside parseCardPool_v0_0 is the file's
                // second line.
                var pool = parseCardPool_v0_0(lines.Skip(1).ToArray());
                return (info, pool);
            }
        }

        /// <summary>
        /// Paths under StreamingAssets are opened through a separate file-manager call. A null or
        /// zero-length stream raises FileLoadException. Every failure, including FormatExceptions
        /// already thrown by parseCardPoolStream, is wrapped again with the path, so messages can
        /// nest.
        /// </summary>
        public async Task<(Controllers.CardPoolInfo, CardPool)> parseCardPoolFile(string path)
        {
            try
            {
                if (path.isStreamingAssetsPath(out _))
                {
                    using (var stream = await game.fileManager.getStreamingFileStreamAsync(path))
                    {
                        if (stream == null || stream.Length <= 0)
                            throw new FileLoadException("卡池文件" + path + "为空");
                        return parseCardPoolStream(stream);
                    }
                }
                else
                {
                    using (var stream = await game.fileManager.getFileStreamAsync(path))
                    {
                        if (stream == null || stream.Length <= 0)
                            throw new FileLoadException("卡池文件" + path + "为空");
                        return parseCardPoolStream(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new FormatException($"反序列化卡池{path}失败：{ex}", ex);
            }
        }

        /// <summary>
        /// Needs at least two bytes and checks only the two marker bytes; the length and fifth byte
        /// are not validated.
        /// </summary>
        public bool checkCardPoolHeaderBytes(byte[] data)
        {
            return data.Length >= 2 && data[0] == CARD_POOL_VERSION_3_HEADER_BYTE_0 && data[1] == CARD_POOL_VERSION_3_HEADER_BYTE_1;
        }

        /// <summary>
        /// Wraps the array in a MemoryStream, which is disposed once parsing returns.
        /// </summary>
        public bool tryParseCardPoolBytes(byte[] data, out Controllers.CardPoolInfo cardPoolInfo, out CardPool cardPool)
        {
            using (var stream = new MemoryStream(data))
            {
                return tryParseCardPoolBytesStream(stream, out cardPoolInfo, out cardPool);
            }
        }

        /// <summary>
        /// Returns false only when the marker bytes are absent. Failures while decoding the info or
        /// the body propagate as exceptions instead of returning false, and the out values may then
        /// be partly set.
        /// </summary>
        public bool tryParseCardPoolBytesStream(Stream stream, out Controllers.CardPoolInfo cardPoolInfo, out CardPool cardPool)
        {
            cardPoolInfo = null;
            cardPool = null;
            var data = new byte[5];
            stream.Read(data, 0, data.Length);
            if (!checkCardPoolHeaderBytes(data))
                return false;
            // Allocates exactly the info length stored in bytes 2–3 of the header.
            data = new byte[BitConverter.ToInt16(data, 2)];
            stream.Read(data, 0, data.Length);
            cardPoolInfo = parseCardPoolInfoBytes(data);
            // Here the body size is taken from the current position rather than recomputed from
            // the header, so it is everything left after the info block.
            data = new byte[stream.Length - stream.Position];
            stream.Read(data, 0, data.Length);
            cardPool = parseCardPoolBytes(cardPoolInfo.cardPoolId, data);
            return true;
        }

        public Controllers.CardPoolInfo parseCardPoolInfoBytes(byte[] bytes)
        {
            return JsonHelper.fromBytes<SerializableCardPoolInfo>(bytes).toInfo();
        }

        /// <summary>
        /// Converts straight with toCardPool; the fixSerializableCardPool step that
        /// parseCardPoolStream applies is not run on this path.
        /// </summary>
        public CardPool parseCardPoolBytes(long cardPoolId, byte[] bytes)
        {
            var seriCardPool = JsonHelper.fromBytes<SerializableCardPool>(bytes);
            return seriCardPool.toCardPool(cardPoolId, game, GraphTypes.getTypeByName);
        }

        /// <summary>
        /// A null reference counts as not builtin.
        /// </summary>
        public bool isBuiltinCardPool(ICardPoolReference cardPoolRef)
        {
            if (cardPoolRef == null)
                return false;
            return isBuiltinCardPool(cardPoolRef.CardPoolID);
        }

        public bool isBuiltinCardPool(long cardPoolId)
        {
            // Exactly one id, BUILTIN_POOL_ID, is builtin.
            return cardPoolId == BUILTIN_POOL_ID;
        }

        /// <summary>
        /// A null reference counts as not innate.
        /// </summary>
        public bool isInnateCardPool(ICardPoolReference cardPoolRef)
        {
            if (cardPoolRef == null)
                return false;
            return isInnateCardPool(cardPoolRef.CardPoolID);
        }

        public bool isInnateCardPool(long cardPoolId)
        {
            // Innate pools are those whose ids are in _standardCardPoolsId.
            return _standardCardPoolsId.Contains(cardPoolId);
        }

        /// <summary>
        /// The pool being created is never hidden. A local pool whose file lies under the PvE card
        /// pool directory is hidden. Any other pool is hidden only if its id is in
        /// _hiddenCardPoolsId.
        /// </summary>
        public bool isCardPoolHidden(long cardPoolId)
        {
            if (_creatingCardPoolInfo != null && _creatingCardPoolInfo.cardPoolId == cardPoolId)
                return false;
            var local = getLocalCardPoolReference(cardPoolId);
            if (local != null)
            {
                // Both paths are normalised to backslashes so the prefix test works whichever
                // separator each source used; for example, a/b/c becomes a\b\c.
                var cardPoolPath = getCardPoolPath(local)?.Replace("/", "\\");
                var pveCardPoolDirFullPath = game.pve.getCardPoolFileDirectory()?.Replace("/", "\\");
                if (!string.IsNullOrEmpty(cardPoolPath) && cardPoolPath.StartsWith(pveCardPoolDirFullPath))
                {
                    return true;
                }
            }
            return _hiddenCardPoolsId.Contains(cardPoolId);
        }

        /// <summary>
        /// A path is local if it is in StreamingAssets or Resources, is under the editor preset
        /// folder (in the editor only), or is under the custom or PvE card pool directories. Those
        /// last two can be given either as relative paths or as full persistent-data paths.
        /// </summary>
        public bool isLocalCardPoolPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return false;
            // Normalised to backslashes so the StartsWith checks below compare with a consistent
            // separator.
            path = path.Replace("/", "\\");
            // StreamingAssets
            if (path.isStreamingAssetsPath(out _) || path.isResourcesPath(out _))
                return true;

            // editor 预装目录
            if (Application.isEditor)
            {
                // The editor preset directory is resolved to an absolute path and normalised
                // before the prefix test.
                var editorCardPoolFullPath = Path.GetFullPath(_editorCardPoolDirName).Replace("/", "\\");
                if (path.StartsWith(editorCardPoolFullPath))
                    return true;
            }

            // 自定义目录与pve创建目录
            var cardPoolFullPath = Path.Combine(_persistentDataPath, cardPoolDirName).Replace("/", "\\");
            // Accepts either the bare relative directory prefix or the full path under
            // _persistentDataPath.
            if (path.StartsWith(cardPoolDirName) || path.StartsWith(cardPoolFullPath))
                return true;

            var pveCardPoolFullPath = Path.Combine(_persistentDataPath, game.pve.directory).Replace("/", "\\");
            if (path.StartsWith(game.pve.directory) || path.StartsWith(pveCardPoolFullPath))
                return true;
            return false;
        }

        /// <summary>
        /// Builtin, innate and in-progress pools count as local without any path lookup; every
        /// other pool is judged by its file path.
        /// </summary>
        public bool isLocalCardPool(ICardPoolReference cardPoolRef)
        {
            if (cardPoolRef == null)
                return false;
            // 内置卡池
            if (isBuiltinCardPool(cardPoolRef) || isInnateCardPool(cardPoolRef))
                return true;
            // 正在创建中的卡池
            if (isCreatingCardPool(cardPoolRef))
                return true;
            var path = getCardPoolPath(cardPoolRef);
            return isLocalCardPoolPath(path);
        }

        /// <summary>
        /// The reference only counts as present locally when the local editTime equals its
        /// CardPoolVersion. For example, a reference with version 100 against a local editTime of
        /// 120 returns false.
        /// </summary>
        public bool isLocalCardPoolRefExists(ICardPoolReference cardPoolRef)
        {
            if (cardPoolRef == null)
                return false;
            var info = game.card.getLocalCardPoolInfo(cardPoolRef.CardPoolID);
            return info != null && info.editTime == cardPoolRef.CardPoolVersion;
        }

        /// <summary>
        /// Loads every local pool and gathers the image and sound paths it uses. Then every file
        /// directly inside the external image and sound directories that is not in those lists is
        /// deleted. A pool that loads as null adds nothing, so files used only by that pool are
        /// removed too.
        /// </summary>
        public async Task clearUnusedResources()
        {
            var safeImages = new List<string>();
            var safeSounds = new List<string>();
            foreach (var poolInfo in getLocalCardPoolInfos())
            {
                var (_, pool) = await getOrLoadCardPool(poolInfo, true);
                if (pool == null)
                    continue;
                safeImages.AddRange(getCardPoolImages(poolInfo, pool));
                safeSounds.AddRange(getCardPoolSounds(pool));
            }
            var imageDir = getExternalImageDirectory();
            // Directory.GetFiles without a search option lists only the top level, so files in
            // subdirectories are neither checked nor deleted.
            var imagePaths = Directory.GetFiles(imageDir);
            foreach (var p in imagePaths)
            {
                // Paths are compared relative to the directory, so getCardPoolImages and
                // getCardPoolSounds must return paths in that same relative form to protect a
                // file.
                var relativePath = Path.GetRelativePath(imageDir, p);
                if (safeImages.Contains(relativePath))
                    continue;
                File.Delete(p);
            }

            var soundDir = getExternalSoundDirectory();
            var soundPaths = Directory.GetFiles(soundDir);
            foreach (var p in soundPaths)
            {
                var relativePath = Path.GetRelativePath(soundDir, p);
                if (safeSounds.Contains(relativePath))
                    continue;
                File.Delete(p);
            }
        }

        /// <summary>
        /// Builds &lt;persistent&gt;/&lt;cardPoolDirName&gt;/&lt;name&gt;.&lt;postfix&gt; and adds
        /// a counter while that file exists. For example, "Pool" tries "Pool", then "Pool (0)",
        /// "Pool (1)" and so on. A name already ending in " (3)" goes straight to " (4)". The
        /// original and up to 99 numbered names are tried before IOException is thrown.
        /// </summary>
        public string allocCardPoolPathByName(Controllers.CardPoolInfo cardPool)
        {
            var name = game.card.getCardPoolName(cardPool);
            var path = Path.Combine(_persistentDataPath, cardPoolDirName, name + "." + cardPoolFilePostfix);

            // The throw happens on the hundredth pass only if the last candidate also exists;
            // otherwise the loop ends with a free path.
            for (int cmpTimes = 0; cmpTimes < 100 && File.Exists(path); cmpTimes++)
            {
                if (cmpTimes == 99)
                    throw new IOException("达到最大文件存储上限");
                // The regex matches a trailing " (n)" right before the extension, so an existing
                // counter is incremented rather than a second one being appended.
                var match = Regex.Match(path, @"(?<path>.+)\s\((?<num>\d+)\)\." + cardPoolFilePostfix);
                if (match.Success)
                {
                    var num = int.Parse(match.Groups["num"].Value);
                    path = path.Replace($"({num})", $"({num + 1})");
                }
                else
                {
                    // The first suffix goes before the last dot, so the extension stays last.
                    path = path.Insert(path.LastIndexOf('.'), " (0)");
                }
            }
            return path;
        }

        /// <summary>
        /// The path comes from the pool id alone, with no existence check, so saving to it replaces
        /// any earlier file for the same id.
        /// </summary>
        public string allocCardPoolPathById(Controllers.CardPoolInfo cardPool)
        {
            return Path.Combine(_persistentDataPath, cardPoolDirName, $"{cardPool.cardPoolId}.{cardPoolFilePostfix}");
        }

        /// <summary>
        /// Shows a localised error title and the fixed description text, with no confirm callback.
        /// </summary>
        public void showCardPoolLoadErrorDialog()
        {
            string title = game.lang._("错误");
            string content = game.lang._(CARD_POOL_LOAD_ERROR_DESC);
            game.ui.dialog.ShowConfirm(title, content, null);
        }

        /// <summary>
        /// Walks all graphs, card defines and buff defines of the pool in that order, patching node
        /// and variable data in place, and finishes by calling onCardPoolFixed.
        /// </summary>
        public async Task fixCardPool(Controllers.CardPoolInfo cardPoolInfo, CardPool cardPool)
        {
            var massEventNodeMap = new Dictionary<int, int>()
            {
                {202002, 202038}, // 全体侵蚀
                {202013, 202047}, // 全体过牌
                {202015, 202040}, // 全体摸牌
                {202034, 202041}, // 全体设置点数
                {202035, 202042}, // 全体设置攻击力
                {202036, 202043}, // 全体设置生命上限
            };
            var builtinActions = builtinActionDefines;
            var collectedGraphs = new List<ActionGraph>();
            // Graphs are gathered first and fixed afterwards, because the handlers passed to
            // iterateActionGraphs are synchronous delegates and cannot await fixGraph.
            iterateActionGraphs(cardPool, HandleCardDefine, HandleBuffDefine, HandleActionDefine, HandleRuleGraph);
            foreach (var graph in collectedGraphs)
            {
                await fixGraph(graph);
            }
            foreach (var def in cardPool.cardDefineList)
            {
                fixCardDef(def);
            }
            foreach (var def in cardPool.buffDefineList)
            {
                fixBuffDef(def);
            }
            onCardPoolFixed();
            // 修正卡池中的节点数据
            void HandleCardDefine(CardDefine def, GeneratedEffect ge)
            {
                collectedGraphs.AddRange(ge.actionGraphList);
            }
            void HandleBuffDefine(BuffDefine def, GeneratedEffect ge)
            {
                collectedGraphs.AddRange(ge.actionGraphList);
            }
            void HandleActionDefine(GeneratedActionDefine def)
            {
                collectedGraphs.Add(def.actionGraph);
            }
            // Unlike getObsoleteNodeHints, rule logic is read here through its actionGraphList.
            void HandleRuleGraph(TouhouHeartstone.GeneratedRuleLogic ge)
            {
                collectedGraphs.AddRange(ge.actionGraphList);
            }
            // For each node whose type resolves, AutoRender builds a running node.
            // Client-execution, VFX and sound nodes get requestDisplay and then cacheResources. An
            // ISSTACKLSTPOS node that tests Equal against the prevED variable gets its pos copied
            // into isStackLastPositionEquals. Every other type is left unchanged.
            async Task fixGraph(ActionGraph graph)
            {
                for (int i = 0; i < graph.nodeList.Length; i++)
                {
                    var node = graph.nodeList[i];
                    var type = GraphTypes.getTypeByName(node.TypeName);
                    if (type == null)
                        continue;
                    // A new GraphRenderParser is made for each node.
                    var info = new GraphRenderParser().AutoRender(node);
                    switch (type.FullName)
                    {
                        // The switch matches on the type's full name through when guards, since a
                        // case label cannot be a method call result.
                        case string typeName when typeName == TypeSerializer.fullTypeNameOf<EXECUTECLIENT>():
                            {
                                ((EXECUTECLIENT)info.runningNode).requestDisplay();
                                ((EXECUTECLIENT)info.runningNode).cacheResources();
                                break;
                            }
                        case string typeName when typeName == TypeSerializer.fullTypeNameOf<ACTIVATEPLAYVFX>():
                            {
                                ((ACTIVATEPLAYVFX)info.runningNode).requestDisplay();
                                ((ACTIVATEPLAYVFX)info.runningNode).cacheResources();
                                break;
                            }
                        case string typeName when typeName == TypeSerializer.fullTypeNameOf<PLAYSOUND>():
                            {
                                ((PLAYSOUND)info.runningNode).requestDisplay();
                                ((PLAYSOUND)info.runningNode).cacheResources();
                                break;
                            }
                        case string typeName when typeName == TypeSerializer.fullTypeNameOf<ACTIVATEPLAYSOUND>():
                            {
                                ((ACTIVATEPLAYSOUND)info.runningNode).requestDisplay();
                                ((ACTIVATEPLAYSOUND)info.runningNode).cacheResources();
                                break;
                            }
                        case string typeName when typeName == TypeSerializer.fullTypeNameOf<ENDPLAYSOUND>():
                            {
                                ((ENDPLAYSOUND)info.runningNode).requestDisplay();
                                ((ENDPLAYSOUND)info.runningNode).cacheResources();
                                break;
                            }
                        case string typeName when typeName == TypeSerializer.fullTypeNameOf<ISSTACKLSTPOS>():
                            {
                                var isStackLastPos = ((ISSTACKLSTPOS)info.runningNode);
                                // The copy happens only for an equality test whose traced variable
                                // name matches prevED; other operators or variables leave the node
                                // as it is.
                                if (isStackLastPos.b == BoolOper.Equal
                                    && BlackBoardVarDefine.matchesName(isStackLastPos.sv.tracesVar, BlackBoardVarDefine.prevED.name))
                                {
                                    isStackLastPos.isStackLastPositionEquals = isStackLastPos.pos;
                                }
                                break;
                            }
                    }
                }
            }
            // If defVar holds delayPos, the stored position is mapped through
            // HealthTable.getPositionByLocation and written back under the same key. Any
            // exception, such as a null value reaching .Value, is swallowed, which leaves that
            // definition unchanged and lets the loop continue.
            void fixCardDef(CardDefine def)
            {
                try
                {
                    if (BlackBoardVarDefine.hasVal(def.defVar, BlackBoardVarDefine.delayPos.name))
                    {
                        var delayPos = (Position?)BlackBoardVarDefine.findVal(def.defVar, BlackBoardVarDefine.delayPos.name);
                        var mapperPos = TouhouHeartstone.Defines.HealthTable.getPositionByLocation(delayPos.Value);
                        BlackBoardVarDefine.setVal(def.defVar, new BlackBoardValues()
                        {
                            key = BlackBoardVarDefine.delayPos.name,
                            value = mapperPos,
                        });
                    }
                }
                catch
                {
                }
            }
            void fixBuffDef(BuffDefine def)
            {
            }
        }

        #endregion

        #region 序列化与反序列化





        /// <summary>
        /// 将一个卡池序列化为带文件头的字节数组
        /// </summary>
        /// <param name="cardPoolInfo">自定义卡池的信息</param>
        /// <param name="cardPool">卡池对象</param>
        /// <returns></returns>
        public byte[] serializeCardPool(Controllers.CardPoolInfo cardPoolInfo, CardPool cardPool)
        {
            // Wraps both objects in their serializable forms and delegates to the overload that
            // writes the bytes.
            var seriInfo = new SerializableCardPoolInfo(cardPoolInfo);
            var seriPool = new SerializableCardPool(cardPool);
            return serializeCardPool(seriInfo, seriPool);
        }

        /// <summary>
        /// 将一个序列化后的卡池写成带文件头的字节数组
        /// </summary>
        /// <param name="seriCardPoolInfo">自定义卡池的信息</param>
        /// <param name="seriCardPool">卡池对象</param>
        /// <returns></returns>
        public byte[] serializeCardPool(SerializableCardPoolInfo seriCardPoolInfo, SerializableCardPool seriCardPool)
        {
            // The layout is two marker bytes, a 16-bit info length at offset 2, one fixed byte at
            // offset 4, then the info and pool blocks. For example, a 200-byte info block and a
            // 5000-byte pool give a 5205-byte array, with the pool starting at offset 205.
            var infoBytes = JsonHelper.toBytes(seriCardPoolInfo);
            var poolBytes = JsonHelper.toBytes(seriCardPool);
            var bytes = new byte[5 + infoBytes.Length + poolBytes.Length];
            bytes[0] = CARD_POOL_VERSION_3_HEADER_BYTE_0;
            bytes[1] = CARD_POOL_VERSION_3_HEADER_BYTE_1;
            // The length is stored as Int16, so the info block must stay under 32768 bytes for the
            // readers to find the body correctly.
            BitConverter.GetBytes((Int16)infoBytes.Length).CopyTo(bytes, 2);
            // Byte 4 is written as a fixed value; neither reader in this file inspects it.
            bytes[4] = (byte)146;
            infoBytes.CopyTo(bytes, 5);
            poolBytes.CopyTo(bytes, 5 + infoBytes.Length);
            return bytes;
        }

        #endregion

        #region 卡池相关Unity事件

        /// <summary>
        /// 查找并注册BSON可序列化类型
        /// </summary>
        private void onAwake_CardPool()
        {
            // Every type in every loaded assembly is scanned. Strict subclasses of GeneratedEffect
            // or PropModifier that have no class map yet are given an AutoMap map, which later
            // BSON serialization of those types then uses.
            var asys = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var asy in asys)
            {
                var ts = asy.GetTypes();
                foreach (var t in ts)
                {
                    if (t.IsSubclassOf(typeof(GeneratedEffect)) || t.IsSubclassOf(typeof(PropModifier)))
                    {
                        if (!BsonClassMap.IsClassMapRegistered(t))
                        {
                            var classMap = new BsonClassMap(t);
                            classMap.AutoMap();
                            BsonClassMap.RegisterClassMap(classMap);
                        }
                    }
                }
            }
        }
        #endregion

        #region 卡池序列化与反序列化相关



        /// <summary>
        /// 将序列化后的卡池保存到Json文件
        /// </summary>
        private Task saveSerializableCardPoolToJson(string path, SerializableCardPoolInfo seriCardPoolInfo, SerializableCardPool seriCardPool)
        {
            // The info is always written without indentation so it stays on one line, matching
            // parseCardPoolJson, which reads the info from the first line only. The body's
            // indentation follows the local debug flag, which is false here.
            if (!JsonHelper.isInited)
                JsonHelper.init();
            var debug = false;
            return game.fileManager.saveFile(path,
            JsonHelper.toJson(seriCardPoolInfo, indent: false),
            JsonHelper.toJson(seriCardPool, indent: debug));
        }

        /// <summary>
        /// 将序列化后的卡池保存到MessagePack文件
        /// </summary>
        private Task saveSerializableCardPoolToBytes(string path, SerializableCardPoolInfo seriCardPoolInfo, SerializableCardPool seriCardPool)
        {
            // Writes the same headed byte layout that parseCardPoolStream and
            // tryParseCardPoolBytesStream read.
            var bytes = serializeCardPool(seriCardPoolInfo, seriCardPool);
            return game.fileManager.saveFile(path, bytes);
        }

        /// <summary>
        /// Json格式
        /// </summary>
        private CardPool parseCardPool_v2(string json, long cardPoolID)
        {
            // The serialized pool is patched with fixSerializableCardPool before it becomes a
            // CardPool with the given id.
            var seriCardPool = JsonHelper.fromJson<SerializableCardPool>(json);
            fixSerializableCardPool(seriCardPool);
            return seriCardPool.toCardPool(cardPoolID, game, GraphTypes.getTypeByName);
        }

        /// <summary>
        /// Json格式
        /// </summary>
        private CardPool parseCardPool_v1(string json, long cardPoolID)
        {
            var seriCardPool = JsonHelper.fromJson<SerializableCardPool>(json);
            // Older v1 content is rebuilt through CardPoolConvertor instead of toCardPool, and
            // fixSerializableCardPool is not applied.
            // 卡池转义器
            var cardPoolConv = new CardPoolConvertor(cardPoolID, seriCardPool, game, GraphTypes.getTypeByName);
            return cardPoolConv.Convert();
        }

        /// <summary>
        /// Json格式
        /// </summary>
        private CardPool parseCardPool_v0_12(string json)
        {
            // Deserialized directly as a CardPool, so the pool id from the info line is not
            // applied here.
            return JsonHelper.fromJson<CardPool>(json);
        }

        /// <summary>
        /// Lines格式
        /// </summary>
        private CardPool parseCardPool_v0_0(string[] lines)
        {
            // Each line is a fixed slot: 0 holds card defines, 1 card skins, 3 buff defines and 4
            // buff skins; slot 2 is never read. Missing or empty slots are skipped, and a
            // malformed slot throws a FormatException naming that part.
            var cardPool = new CardPool();
            if (lines.Length > 0)
            {
                var cardDefineJson = lines[0];
                if (!string.IsNullOrEmpty(cardDefineJson))
                {
                    try
                    {
                        cardPool.cardDefineList.AddRange(JsonHelper.fromJson<CardDefine[]>(cardDefineJson));
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException($"反序列化卡池卡牌失败：{ex}", ex);
                    }
                }
            }
            if (lines.Length > 1)
            {
                var cardSkinDataJson = lines[1];
                if (!string.IsNullOrEmpty(cardSkinDataJson))
                {
                    try
                    {
                        cardPool.cardSkinList.AddRange(JsonHelper.fromJson<UI.CardSkinData[]>(cardSkinDataJson));
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException($"反序列化卡池卡牌皮肤失败：{ex}", ex);
                    }
                }
            }
            if (lines.Length > 3)
            {
                var buffDefineJson = lines[3];
                if (!string.IsNullOrEmpty(buffDefineJson))
                {
                    try
                    {
                        cardPool.buffDefineList.AddRange(JsonHelper.fromJson<GeneratedBuffDefine[]>(buffDefineJson));
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException($"反序列化卡池增益失败：{ex}", ex);
                    }
                }
            }
            if (lines.Length > 4)
            {
                var buffSkinDataJson = lines[4];
                if (!string.IsNullOrEmpty(buffSkinDataJson))
                {
                    try
                    {
                        cardPool.buffSkinList.AddRange(JsonHelper.fromJson<BuffSkin[]>(buffSkinDataJson));
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException($"反序列化卡池增益皮肤失败：{ex}", ex);
                    }
                }
            }
            return cardPool;
        }

        /// <summary>
        /// 删除不是用来描述当前的卡牌缺失的Skin
        /// </summary>
        /// <param name="cardPool"></param>
        private void removeInvalidSkins(CardPool cardPool)
        {
            // Drops card skins whose id matches no card define, and buff skins whose buffId
            // matches no buff define; each skin is checked by a linear scan of the define list.
            cardPool.cardSkinList.RemoveAll(skin =>
            {
                return !cardPool.cardDefineList.Exists(def => {
                    return def.id == skin.id;
                });
            });
            cardPool.buffSkinList.RemoveAll(skin =>
            {
                return !cardPool.buffDefineList.Exists(def =>
                {
                    return def.id == skin.buffId;
                });
            });
        }

        #endregion
    }
}
