/*
 * Holds card pool constants and the card-level operations of a partial manager: creating, cloning,
 * pasting, adding, removing and looking up card defines inside card pools, plus tag translation
 * and node-definer construction. Pools are reached either by reference through tryGetCardPool or
 * by id through getLocalCardPool; lookups cover `_localCardPoolDict`, and findCardDefines also
 * covers `_cachedCardPoolDict`. A card's skins are tied to it only by sharing its id within a
 * pool, so removal and pasting move skins along by matching that id. The messages marked
 * TranslateMsg are the keys passed to the translation service.
 */
using BJSYGameCore;
using Controllers;
using MukioI18n;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using UnityEngine;
using UnityEngine.SceneManagement;
using static MiscHelper;

namespace Game
{
    public partial class CardManager : Manager
    {
        [SerializeField] MainManager _game;
        [TranslateMsg]
        public const string CARD_POOL_LOAD_ERROR_DESC = "卡池加载失败，卡池文件可能已损坏。";
        [TranslateMsg]
        public const string STANDARD_POOL_NAME = "经典卡池";
        /// <summary>
        /// Pool ids 0, 1 and 2 are reserved. Pool 0 is special in getCardDefine, where a negative
        /// card id carries its real pool id in its bits.
        /// </summary>
        public const long BUILTIN_POOL_ID = 0L;
        public const long STANDARD_POOL_ID = 1L;
        public const long PVE_POOL_ID = 2L;
        CardPoolInfo _creatingCardPoolInfo;
        [Header("卡池")]
        [SerializeField] bool _enableStreamingAssetsInEditor;
        string _persistentDataPath;
        /// <summary>
        /// The float and int version constants sit side by side. CURRENT_CARD_POOL_VERSION equals
        /// CARD_POOL_VERSION_5.
        /// </summary>
        const float CARD_POOL_VERSION_0_3 = 0.3f;
        const float CARD_POOL_VERSION_0_2 = 0.2f;
        const float CARD_POOL_VERSION_0_1 = 0.1f;
        const int CARD_POOL_VERSION_1 = 1;
        const int CARD_POOL_VERSION_2 = 2;
        const int CARD_POOL_VERSION_3 = 3;
        const int CARD_POOL_VERSION_4 = 4;
        const int CARD_POOL_VERSION_5 = 5;
        public const byte CARD_POOL_VERSION_3_HEADER_BYTE_0 = 122;
        public const byte CARD_POOL_VERSION_3_HEADER_BYTE_1 = 112;
        public const int CURRENT_CARD_POOL_VERSION = 5;
        /// <summary>
        /// These four indices are positions within an effect array, so their order matters to any
        /// code that indexes by them.
        /// </summary>
        public const int ACTIVE_EFFECT_IDX = 0;
        public const int PASSIVE_EFFECT_IDX = 1;
        public const int EVENT_EFFECT_IDX = 2;
        public const int AURA_EFFECT_IDX = 3;
        [TranslateMsg]
        const string ERROR_WRONG_FORMAT = "卡池格式错误或内部文件丢失";
        [TranslateMsg]
        const string ERROR_WRONG_VERSION = "无法识别的卡池版本，请尝试更新客户端";
        [TranslateMsg("{0}是即将导入的卡池，{1}是已存在的卡池名称")]
        const string ERROR_ALREADY_EXISTS = "导入的卡池{0}与{1}重复，请在导入前删除卡池{1}";
        [TranslateMsg]
        const string ERROR_SIGNATURE_NOT_MATCH = "卡池签名错误";
        [TranslateMsg]
        const string ERROR_BUILTIN_CARDPOOL = "无法导出经典卡池";
        [TranslateMsg("{0}是默认导入路径")]
        const string ERROR_FILE_NOT_FOUND = "无法找到需要导入的卡池。请将需要导入的卡池放置于{0}";
        const string CardPoolPackExt = "dcpp";
        const string CardPoolPackManifest = "manifest.json";
        public const string cardNameContext = "卡牌名称";
        public const string cardSubnameContext = "卡牌副标题";
        public const string cardDescContext = "卡牌描述";
        public const string buffNameContext = "增益名称";
        public const string buffDescContext = "增益描述";
        public const string CONTEXT_KEYWORD_DESCRIPTION = "关键词描述";
        /// <summary>
        /// The pattern has no braces besides {0}, so string.Format can insert the keyword directly.
        /// The three alternatives each accept one suffix form. With keyword 守卫 it matches
        /// "&lt;b&gt;守卫&lt;/b&gt;", "&lt;b&gt;守卫：x&lt;/b&gt;" or "&lt;b&gt;守卫（x）&lt;/b&gt;". With
        /// 法术伤害 it matches "&lt;b&gt;法术伤害+2&lt;/b&gt;".
        /// </summary>
        [TranslateMsg("用于捕获描述内关键字的正则表达式，{0}为关键词名称。")]
        public const string KEYWORD_MATCH_PATTERN = "<b>{0}((：.*)?|（.*）?|\\+[0-9]+)<\\/b>";
        [TranslateMsg("关键词描述", "关键词描述")]
        public const string KEYWORD_DESC_UNKNOWN = "不知道这是干什么的……";
        [TranslateMsg("关键词描述-守卫", "关键词描述")]
        public const string KEYWORD_DESC_TAUNT = "敌人必须优先攻击具有<b>守卫</b>的角色。";
        [TranslateMsg("关键词描述-先攻", "关键词描述")]
        public const string KEYWORD_DESC_CHARGE = "可以立即发起攻击。";
        [TranslateMsg("关键词描述-速攻", "关键词描述")]
        public const string KEYWORD_DESC_RUSH = "可以立即对仆从发起攻击。";
        [TranslateMsg("关键词描述-护盾", "关键词描述")]
        public const string KEYWORD_DESC_SHIELD = "阻挡一次受到的伤害。";
        [TranslateMsg("关键词描述-隐匿", "关键词描述")]
        public const string KEYWORD_DESC_STEALTH = "直到发起一次攻击，无法成为敌人的目标。";
        [TranslateMsg("关键词描述-永久隐匿", "关键词描述")]
        public const string KEYWORD_DESC_PERMANENTSTEALTH = "无法成为敌人的目标。";
        [TranslateMsg("关键词描述-吸血", "关键词描述")]
        public const string KEYWORD_DESC_DRAIN = "造成伤害后，为你的英雄恢复等量生命值。";
        [TranslateMsg("关键词描述-致命", "关键词描述")]
        public const string KEYWORD_DESC_POISONOUS = "对仆从造成伤害后，直接将其消灭。";
        [TranslateMsg("关键词描述-魔免", "关键词描述")]
        public const string KEYWORD_DESC_ELUSIVE = "无法成为法术或英雄技能的目标。";
        [TranslateMsg("关键词描述-禁锢", "关键词描述")]
        public const string KEYWORD_DESC_FROZEN = "被<b>禁锢</b>的角色失去下一次攻击机会。";
        [TranslateMsg("关键词描述-唯一", "关键词描述")]
        public const string KEYWORD_DESC_UNIQUE = "只能在套牌中携带一张<b>唯一</b>卡牌。";
        [TranslateMsg("关键词描述-自动施放", "关键词描述")]
        public const string KEYWORD_DESC_AUTOCAST = "抽到该牌后立即施放，并抽一张牌。";
        [TranslateMsg("关键词描述-无法攻击", "关键词描述")]
        public const string KEYWORD_DESC_CANTATTACK = "无法发起攻击。";
        [TranslateMsg("关键词描述-双击", "关键词描述")]
        public const string KEYWORD_DESC_WINDFURY = "一回合内可以发起两次攻击。";
        [TranslateMsg("关键词描述-无敌", "关键词描述")]
        public const string KEYWORD_DESC_IMMUNITY = "无法受到伤害或成为敌人的目标。";
        [TranslateMsg("关键词描述-陷阱", "关键词描述")]
        public const string KEYWORD_DESC_TRAP = "在敌方回合内因某些条件触发后，产生某些效果。";
        [TranslateMsg("关键词描述-委托", "关键词描述")]
        public const string KEYWORD_DESC_MISSION = "必定出现在初始手牌中。完成某些条件后，产生某些效果。";
        [TranslateMsg("关键词描述-宣言", "关键词描述")]
        public const string KEYWORD_DESC_BATTLECRY = "使用该牌后，产生某些效果。";
        [TranslateMsg("关键词描述-遗言", "关键词描述")]
        public const string KEYWORD_DESC_DEATHRATTLE = "在仆从死亡或道具被摧毁后，产生某些效果。";
        [TranslateMsg("关键词描述-永久禁锢", "关键词描述")]
        public const string KEYWORD_DESC_PERMANENT_FROZEN = "失去所有攻击机会。";
        [TranslateMsg("关键词描述-无法使用", "关键词描述")]
        public const string KEYWORD_DESC_UNPLAYABLE = "无法从手牌中被主动使用。";
        [TranslateMsg("关键词描述-蓄力", "关键词描述")]
        public const string KEYWORD_DESC_CAN_BE_CHARGED = "你的回合结束后，为手牌中所有灵力值消耗小于或等于你灵力珠数量的<b>蓄力</b>牌进行蓄力。";
        [TranslateMsg("关键词描述-法术伤害", "关键词描述")]
        public const string KEYWORD_DESC_SPELL_DAMAGE = "你的法术额外造成伤害。";
        [TranslateMsg("关键词描述-减伤", "关键词描述")]
        public const string KEYWORD_DESC_DAMAGE_REDUCE = "受到的伤害减少。";
        [TranslateMsg("关键词描述-封印", "关键词描述")]
        public const string KEYWORD_DESC_SEAL = "被<b>封印</b>的角色失去所有强化效果。";
        [TranslateMsg("关键词描述-信仰对决", "关键词描述")]
        public const string KEYWORD_DESC_FAITHDUEL = "揭示双方牌库里的一张牌，灵力值消耗更高的一方赢得<b>信仰对决</b>。";
        [TranslateMsg("关键词描述-元素法术", "关键词描述")]
        public const string KEYWORD_DESC_ELEMENTAL_SPELL = "使用后，将手牌中的另一<b>元素法术</b>变形为两者融合后的<b>元素法术</b>。\n<b>金：</b>对仆从伤害。\n<b>木：</b>对仆从增益。\n<b>水：</b>特殊类效果。\n<b>火：</b>进攻类效果。\n<b>土：</b>召唤与保护。\n";
        [TranslateMsg("关键词描述-寻觅", "关键词描述")]
        public const string KEYWORD_DESC_DOWSE = "使用后，随机将牌库中一张灵力值消耗相同的卡牌置于牌库顶。";
        [TranslateMsg("关键词描述-幻象", "关键词描述")]
        public const string KEYWORD_DESC_ILLUSIVE = "受到伤害后死亡。";
        [TranslateMsg("关键词描述-消失", "关键词描述")]
        public const string KEYWORD_DESC_VANISH = "将卡牌移出游戏。";
        [TranslateMsg("尝试选择不支持的音频格式的错误描述，{0}为文件扩展名")]
        public const string SOUND_NOT_SUPPORTED_EXTENSION = "音频格式{0}不受支持。";
        [TranslateMsg("尝试选择音频并压缩后，找不到压缩后的文件的错误描述")]
        public const string SOUND_COMPRESS_FAILED_FILE_NOT_FOUND = "压缩后的音频文件丢失。";
        /// <summary>
        /// The {0:####.##} format prints at most two decimals with no forced digits. For example,
        /// 12.5 renders as "12.5".
        /// </summary>
        [TranslateMsg("尝试选择时间过长的音频格式的错误描述，{0}为最大秒数，{1}为当前秒数")]
        public const string SOUND_DURATION_OUT_OF_LIMIT = "音频的长度不能超过{0:####.##}秒\n（选择的文件为{1:####.##}秒）。";
        [TranslateMsg("读取的音频没有任何采样的错误描述")]
        public const string SOUND_EMPTY = "音频读取失败，音频格式可能不正确。";
        [TranslateMsg("尝试选择压缩后大小过大的音频格式的错误描述，{0}为最大文件大小，{1}为选择的文件的大小")]
        public const string SOUND_COMPRESSED_SIZE_OUT_OF_LIMIT = "音频压缩后的大小长度不能超过{0}KB\n（当前文件为{1}KB）。";
        [SerializeField] Sprite _defaultImage;

        /// <summary>
        /// Throws KeyNotFoundException when the reference resolves to no pool. The define and its
        /// skin are only returned through the out parameters; nothing here adds the define to
        /// cardDefineList. The allocated id therefore stays free, and a second call before the
        /// define is added gets the same id.
        /// </summary>
        public void createCard(ICardPoolReference poolRef, out CardDefine cardDefine, out UI.CardSkinData cardSkin)
        {
            if (!tryGetCardPool(poolRef, out var cardPool))
            {
                throw new KeyNotFoundException($"不存在卡池{poolRef}");
            }
            int id = allocCardDefineID(cardPool);
            cardDefine = new CardDefine(id, "Servant");
            cardDefine.cardPoolId = poolRef.CardPoolID;
            cardSkin = createSkin(cardDefine.cardPoolId, cardDefine.id);
            // Each servant sound name gets a placeholder reference with no sound attached, so the
            // skin exposes every sound slot from the start.
            foreach (var soundName in UI.CardSkinData.servantCardSkinSoundNames)
            {
                cardSkin.addSoundRef(new UI.SkinSoundRef(soundName, null));
            }
        }

        /// <summary>
        /// Linear scan for the lowest id from 1 to 65534 that no define in the pool uses. For
        /// example, with ids {1, 2, 4} it returns 3. Each candidate runs Exists over the whole
        /// list, so the cost grows with pool size times the returned id.
        /// </summary>
        public int allocCardDefineID(CardPool cardPool)
        {
            for (int id = 1; id < 65535; id++)
            {
                if (!cardPool.cardDefineList.Exists((c) => c.id == id))
                {
                    return id;
                }
            }
            // 0 signals that every id in range is taken. Callers receive it as an ordinary id.
            return 0;
        }

        /// <summary>
        /// Makes a deep copy by round-tripping through SerializableCardDefine as JSON. Nothing in
        /// the result shares objects with the source define. The clone keeps the source's id, so it
        /// belongs beside the source only after the caller changes that id.
        /// </summary>
        public CardDefine cloneCardDefine(CardDefine define)
        {
            var serializable = JsonHelper.fromJson<SerializableCardDefine>(JsonHelper.toJson(new SerializableCardDefine(define), false));
            // Node types are resolved against the local pools only.
            var localNodeDefiner = getLocalNodeDefiner();
            var clonedCardDefine = serializable.toCardDefine(localNodeDefiner);
            // Set explicitly after conversion so the clone reports the same pool as the source.
            clonedCardDefine.cardPoolId = define.cardPoolId;
            // Generated effects are re-pointed at the clone. Otherwise they would still reference
            // the source card. Their buff reference is cleared because the clone is not a buff.
            foreach (var effect in clonedCardDefine.getGeneratedEffects())
            {
                effect.cardDefineRef = clonedCardDefine.getDefineRef();
                effect.buffDefineRef = null;
            }
            return clonedCardDefine;
        }

        /// <summary>
        /// Copies a define into another pool under a fresh id and then clones all of its skins.
        /// Skin texts are carried over into the target pool's localized string list. The define is
        /// added to the pool before any skin is added.
        /// </summary>
        public CardDefine pasteCardDefine(long cardPoolId, CardDefine define)
        {
            // 复制卡牌定义
            var cardDefine = define.Clone();

            var pastingFromCardPool = getLocalCardPool(define.cardPoolId);
            var pastingCardPool = getLocalCardPool(cardPoolId);
            var id = allocCardDefineID(pastingCardPool);
            cardDefine.cardPoolId = cardPoolId;
            cardDefine.id = id;
            addCard(cardPoolId, cardDefine);

            //复制皮肤
            var cardSkins = getAllCardSkins(getLocalCardPoolReference(define.cardPoolId), define.id);
            foreach (var sourceSkin in cardSkins)
            {
                var newSkin = sourceSkin.Clone();
                newSkin.id = id;
                // The copy suffix is applied to the key itself, so the name entry added next
                // stores that suffixed key as its value.
                newSkin.nameKey = string.Format(game.lang._("{0}（复制）"), newSkin.nameKey);

                // Skipped when the target already has an entry with that value, so repeated pastes
                // do not duplicate it.
                if (!pastingCardPool.localizedStringList.Exists((s) => s.value == newSkin.nameKey))
                {
                    pastingCardPool.localizedStringList.Add(new LocalizedString(newSkin.nameKey));
                }

                // The description entry is copied from the source pool only if the target lacks
                // it. If the source pool has no entry, nothing is added.
                if (!string.IsNullOrEmpty(newSkin.descKey) && !pastingCardPool.localizedStringList.Exists((s) => s.value == newSkin.descKey))
                {
                    var localizedDesc = LocalizeHelper.getLocalizedObject(pastingFromCardPool.localizedStringList, sourceSkin.descKey);
                    if (localizedDesc != null)
                    {
                        pastingCardPool.localizedStringList.Add(localizedDesc.Clone());
                    }
                }

                if (!string.IsNullOrEmpty(newSkin.subnameKey) && !pastingCardPool.localizedStringList.Exists((s) => s.value == newSkin.subnameKey))
                {
                    var localizedSubname = LocalizeHelper.getLocalizedObject(pastingFromCardPool.localizedStringList, sourceSkin.subnameKey);
                    if (localizedSubname != null)
                    {
                        pastingCardPool.localizedStringList.Add(localizedSubname.Clone());
                    }
                }

                if (!string.IsNullOrEmpty(newSkin.imagePathKey) && !pastingCardPool.localizedStringList.Exists((s) => s.value == newSkin.imagePathKey))
                {
                    var localizedImagePath = LocalizeHelper.getLocalizedObject(pastingFromCardPool.localizedStringList, sourceSkin.imagePathKey);
                    if (localizedImagePath != null)
                    {
                        pastingCardPool.localizedStringList.Add(localizedImagePath.Clone());
                    }
                }

                addCardSkin(cardPoolId, newSkin);
            }

            return cardDefine;
        }

        /// <summary>
        /// Throws KeyNotFoundException when the id names no local pool. The define is appended
        /// without checking whether its id is already in use.
        /// </summary>
        public void addCard(long cardPoolId, CardDefine cardDefine)
        {
            var cardPool = getLocalCardPool(cardPoolId);
            if (cardPool == null)
            {
                throw new KeyNotFoundException($"不存在可编辑的卡池{cardPoolId}");
            }
            cardPool.cardDefineList.Add(cardDefine);
        }

        /// <summary>
        /// Returns false when the card's pool cannot be resolved or the define is not in its list.
        /// On success it also drops every skin in that pool with the same id, because skins are
        /// matched to cards by id.
        /// </summary>
        public bool removeCard(CardDefine card)
        {
            var poolRef = getCardPoolReferenceOfCard(card);
            if (tryGetCardPool(poolRef, out CardPool cardPool))
            {
                if (cardPool.cardDefineList.Remove(card))
                {
                    cardPool.cardSkinList.RemoveAll((s) => s.id == card.id);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves the reference against the local pools, then removes the define as the overload
        /// above does.
        /// </summary>
        public bool removeCard(DefineReference defineRef)
        {
            CardDefine card = getLocalCardDefine(defineRef);
            return removeCard(card);
        }

        public bool removeCard(long cardPoolId, int defineId)
        {
            CardDefine card = getLocalCardDefine(cardPoolId, defineId);
            return removeCard(card);
        }

        public CardDefine getCardDefine(ICardPoolReference cardPoolRef, int cardId)
        {
            if (cardPoolRef == null)
            {
                return null;
            }
            // A negative id in the builtin pool encodes the real pool. Shifting left drops the
            // sign bit, and the arithmetic shift right by 17 keeps bits 16 to 30. For example,
            // 0x80030005 becomes 0x00060010 and then 3, so the lookup moves to pool 3 with the
            // same card id.
            if (cardPoolRef.CardPoolID == BUILTIN_POOL_ID && cardId < 0)
            {
                cardPoolRef = new CardPoolReference((long)(cardId << 1 >> 17), cardId);
            }
            if (tryGetCardPool(cardPoolRef, out var cardPool))
            {
                // Returns the first define with a matching id, or null if none matches.
                return cardPool.cardDefineList.Find((d) => d.id == cardId);
            }
            return null;
        }
        public CardDefine getLocalCardDefine(long cardPoolId, int id)
        {
            return getCardDefine(game.card.getLocalCardPoolReference(cardPoolId), id);
        }

        public CardDefine getLocalCardDefine(DefineReference defRef)
        {
            if (defRef == null)
            {
                return null;
            }
            return getLocalCardDefine(defRef.cardPoolId, defRef.defineId);
        }

        /// <summary>
        /// Searches only the local pools; cached pools are not included. A null filter returns
        /// every local define.
        /// </summary>
        public CardDefine[] GetCardDefines(Func<CardDefine, bool> filter = null)
        {
            List<CardDefine> cardDefines = new List<CardDefine>();
            foreach (var pool in _localCardPoolDict.Values)
            {
                cardDefines.AddRange(filter == null ? pool.cardDefineList
                                                    : pool.cardDefineList.Where((c) => filter(c)));
            }
            return cardDefines.ToArray();
        }

        /// <summary>
        /// Returns null when the pool cannot be found. ToDictionary throws ArgumentException if two
        /// defines in the pool share an id.
        /// </summary>
        public Dictionary<int, CardDefine> getCardDefines(ICardPoolReference cardPoolRef)
        {
            if (tryGetCardPool(cardPoolRef, out var cardPool))
            {
                return cardPool.cardDefineList.ToDictionary((c) => c.id);
            }
            return null;
        }

        /// <summary>
        /// Scans local pools first and then cached pools, so results appear in that order.
        /// </summary>
        public CardDefine[] findCardDefines(Predicate<CardDefine> filter = null)
        {
            List<CardDefine> defines = new List<CardDefine>();
            foreach (var pool in _localCardPoolDict.Values)
            {
                defines.AddRange(filter == null ? pool.cardDefineList
                                                : pool.cardDefineList.Where((c) => filter(c)));
            }
            foreach (var pool in _cachedCardPoolDict.Values)
            {
                defines.AddRange(filter == null ? pool.cardDefineList
                                                : pool.cardDefineList.Where((c) => filter(c)));
            }
            return defines.ToArray();
        }

        /// <summary>
        /// A null tag, or a tag absent from `_cardTagNames`, yields false and null. A known tag
        /// maps to a key, which is then passed through the translator.
        /// </summary>
        public bool tryGetTranslatedTag(string tag, out string text)
        {
            if (tag != null && _cardTagNames.TryGetValue(tag, out var tagKey))
            {
                text = game.lang._(tagKey);
                return true;
            }
            text = null;
            return false;
        }

        /// <summary>
        /// Unknown or null tags fall back to a translated generic label instead of returning null.
        /// </summary>
        public string getCardTagName(string cardTag)
        {
            if (tryGetTranslatedTag(cardTag, out string tagName))
            {
                return tagName;
            }
            return game.lang._("未知标签");
        }

        /// <summary>
        /// Both finders capture env in lambdas, so actions and event definitions are looked up when
        /// the definer asks for them. Each lookup searches only the pools listed in env.
        /// </summary>
        public INodeDefiner getNodeDefiner(IEnumerable<ICardPoolReference> env)
        {
            return new THHNodeDefiner(new ActionDefineFinder((a, n) => getActionDefineInEnv(a, env)), new EventTriggerTimeFinder(eventRef => getEventDefineInEnv(eventRef, env, true)));
        }

        public INodeDefiner getLocalNodeDefiner()
        {
            return getNodeDefiner(getLocalCardPoolReferences());
        }

        /// <summary>
        /// Classic cards are addressed in the standard pool, id 1.
        /// </summary>
        public static DefineReference getClassicCardRef(int id)
        {
            return new DefineReference(STANDARD_POOL_ID, id);
        }
    }
}
