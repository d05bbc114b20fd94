/*
 * Holds game-wide definitions as constants, enums and interfaces, with no behavior: integer card
 * IDs, string keys for card, player and buff values, translatable source strings for log entries
 * and editor parameters, and bit flags for card areas. Nothing here keeps state or needs calls in
 * any order; other code reads these values by name. The using static import of Translations lets
 * this file refer to those strings without the class name. Each value is a const, so it is copied
 * into every compiled caller, and a changed value reaches a caller only when that caller is
 * rebuilt.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using UnityEngine;
using UnityEngine.SceneManagement;
using MukioI18n;
using static TouhouHeartstone.Translations;

namespace TouhouHeartstone
{
    //为了兼容可能将卡牌id从字符串改为整数的情况		
    public static class BuiltinCardID
    {
        /// <summary>
        /// IDs are written in hexadecimal and are not in numeric order within a group: RockElement,
        /// 0x402657, sits between 0x403010 and 0x403011. As listed, no two names in this class
        /// share a value, so an equality test against one name never matches another. Find a value
        /// by searching the class, not by its position.
        /// </summary>
        public const int Patchouli = 0x400000;

        public const int SummerFire = 0x401001;
        public const int BestMagic = 0x403002;
        public const int MegaReaver = 0x402005;
        public const int PhilosopherStone = 0x404006;
        public const int AgniShine = 0x403007;
        public const int PrincessUndine = 0x403008;
        public const int SylphyHorn = 0x403009;
        public const int TrilithonShake = 0x403010;

        public const int RockElement = 0x402657;
        public const int MetalFatigue = 0x403011;
        public const int Koakuma = 0x402012;
        public const int RoyalFlare = 0x403013;
        public const int SilentSelene = 0x403014;
        public const int ElementSprite = 0x402015;
        public const int TheGreatLibrary = 0x403016;
        public const int LibraryProtector = 0x402017;
        public const int ArcaneKnowledge = 0x403018;
        public const int SummerRed = 0x403019;
        public const int WinterElement = 0x403020;
        public const int SpringWind = 0x403021;
        public const int AutumnEdge = 0x403022;
        public const int DoyouSpear = 0x403023;
        public const int GemSpear = 0x402658;

        public const int ElementalHarvester = 0x403024;
        public const int MercuryPoison = 0x403025;
        public const int ForestBlaze = 0x403026;
        public const int BurgeoningRise = 0x403027;
        public const int WaterElf = 0x403028;
        public const int PhlogisticRain = 0x403029;
        public const int StElmoPillar = 0x403030;
        public const int LavaCromlech = 0x403031;
        public const int LavaElement = 0x402659;
        public const int GingerGust = 0x403032;

        public const int DustElement = 0x402660;

        public const int NoachianDeluge = 0x403033;
        public const int FloodElement = 0x402661;

        public const int BiteTentacle = 0x402034;


        public const int MultiCast = 0x403035;
        public const int Asthma = 0x403036;


        /// <summary>
        /// This run uses four-hex-digit values such as 0x2001, far smaller than the six-digit
        /// values of the other groups, so the two kinds cannot collide.
        /// </summary>
        public const int RashFairy = 0x2001;
        public const int HumanVillageGuard = 0x2002;
        public const int RifleHunter = 0x2003;
        public const int MissingSpecter = 0x2004;
        public const int LostSpecter = 0x2005;
        public const int DrizzleFairy = 0x2006;

        /// <summary>
        /// A few entries in this run start with 0x3 rather than 0x2, such as LuckyCoin here and
        /// GameOfLife_Rise_N later. The list follows the last digits, so 0x3007 sits between 0x2006
        /// and 0x2008.
        /// </summary>
        public const int LuckyCoin = 0x3007;

        public const int FlameFairy = 0x2008;
        public const int SunnyMilk = 0x2009;
        public const int LunaChild = 0x2010;
        public const int StarSphere = 0x2011;
        public const int BeerFairy = 0x2012;
        public const int SunflowerWarleader = 0x2013;
        public const int Cirno = 0x2014;
        public const int Daiyousei = 0x2015;
        public const int Cirno_IceFall = 0x2016;
        public const int Clownpiece = 0x2017;
        public const int ForestFairy = 0x2018;
        public const int EternityLarva = 0x2019;
        public const int LilyWhite = 0x2020;
        public const int Daiyousei_N = 0x2021;
        public const int Cirno_N_YYM = 0x2022;
        public const int Cirno_N_HMX = 0x2023;
        public const int LettyWhiterock_N = 0x2024;
        public const int Chen_N = 0x2025;
        public const int Koakuma_N = 0x2026;
        public const int AliceMargatroid_N = 0x2027;
        public const int Doll_N = 0x2028;
        public const int PatchouliKnowledge_N = 0x2029;
        public const int LilyWhite_N = 0x2030;
        public const int KonpakuYoumu_N = 0x2031;
        public const int RemiliaScarlet_N = 0x2032;
        public const int FlandreScarlet_N = 0x2033;
        public const int IzayoiSakuya_N = 0x2037;
        public const int YakumoRan_N = 0x2038;
        public const int SaigyoujiYuyuko_N = 0x2039;
        public const int YakumoYukari_N = 0x2040;
        public const int Rumia_N = 0x2041;
        public const int LunasaPrismriver_N = 0x2042;
        public const int MerlinPrismriver_N = 0x2043;
        public const int LyricaPrismriver_N = 0x2044;
        public const int WriggleNightbug_N = 0x2045;
        public const int Beetle_N = 0x2046;
        public const int Moth_N = 0x2047;
        public const int Spider_N = 0x2048;
        public const int MystiaLorelei_N = 0x2049;
        public const int ReisenUdongeinInaba_N = 0x2050;
        public const int TewiInaba_N = 0x2051;
        public const int KamishirasawaKeine_Human_N = 0x2052;
        public const int KamishirasawaKeine_Beast_N = 0x2053;
        public const int HuziwaraNoMokou_N = 0x2054;
        public const int YagokoroEirin_N = 0x2055;
        public const int GameOfLife_Rise_N = 0x3056;
        public const int GameOfLife_Fall_N = 0x3057;
        public const int HouraisanKaguya_N = 0x2058;
        public const int ReturnOfImperishableNight_Eternity_N = 0x3059;
        public const int EndOfImperishableNight_Instant_N = 0x3060;
        public const int HoanMeirin_N = 0x2061;
        public const int AkiSizuha_N = 0x2062;
        public const int AkiMinoriko_N = 0x2063;
        public const int KagiyamaHina_N = 0x2064;
        public const int KawasiroNitori_N = 0x2065;
        public const int InubashiriMomizi_N = 0x2066;
        public const int ShameimaruAya_N = 0x2067;
        public const int MoriyaSuwako_N = 0x2068;
        public const int Frog_N = 0x2069;
        public const int Sanae_N = 0x2070;
        public const int YasakaKanako_N = 0x2071;
        public const int Neutral_73 = 0x3073;
        public const int Neutral_74 = 0x3074;
        public const int Kisume = 0x2075;
        public const int KurodaniYamame = 0x2076;
        public const int MizuhashiParsee = 0x2077;
        public const int HoshigumaYugi = 0x2078;
        public const int KomeijiSatori = 0x2079;
        public const int KaenbyouRin = 0x2080;
        public const int ReiujiUtsuho = 0x2081;
        public const int KomeijiKoishi = 0x2082;

        /// <summary>
        /// Like Patchouli, Rin, Sanae and Youmu, this ID ends in five zero hex digits, and the
        /// names listed after it share its leading digit.
        /// </summary>
        public const int Reisen = 0x600000;

        public const int LunaticShoot = 0x601000;
        public const int XWave = 0x603001;
        public const int WildYoukaiRabbit = 0x602002;
        public const int MindStopper = 0x603003;
        public const int MindShaker = 0x603004;
        public const int DisorderEye = 0x603005;
        public const int AfterImage = 0x602006;
        public const int VisionaryTuning = 0x603007;
        public const int FieldUltraViolet = 0x603008;
        public const int PeerlessPatriotsElixir = 0x603009;
        public const int MindExplosion = 0x603010;
        public const int Eirin_TheMaster = 0x602011;
        public const int MindDropping = 0x603012;
        public const int LunaticShoot_MindDropping = 0x601013;
        public const int MedicineSellman = 0x602014;
        public const int DefectedAgent = 0x602015;
        public const int TewiInaba = 0x602016;
        public const int FieldUltraRed = 0x603017;
        public const int LunaticGun = 0x604018;
        public const int DisbeliefAspect = 0x603019;
        public const int AfterImage_Main = 0x602020;

        public const int Rin = 0x700000;

        public const int Nekomatarize = 0x701000;
        public const int ZombieFairy = 0x702001;
        public const int GhostOfHatred = 0x702002;
        public const int BlazingWheel = 0x702003;
        public const int GhostFire = 0x702004;
        public const int NeedleMountainOfFormerHell = 0x703005;
        public const int RekindlingOfDeadAshes = 0x703006;
        public const int CorpseVoyage = 0x703007;
        public const int VengefulCannibalSpirit = 0x702008;
        public const int CoffinCarrier = 0x702009;
        public const int CatWalk = 0x703010;
        public const int GhostTown = 0x703011;
        public const int CorpseTruck = 0x702012;
        public const int SpleenEater = 0x702013;
        public const int CorpseShoppingDistrict = 0x703014;
        public const int CatRandomWalk = 0x703015;
        public const int HellTrafficAccident = 0x703016;

        public const int Sanae = 0x300000;

        public const int WindStopMiracle = 0x301000;
        public const int StarRitual = 0x303001;
        public const int GrayThaumaturgy = 0x303002;
        public const int CharmOfGoodCommerce = 0x303003;
        public const int BumperCrop = 0x303004;
        public const int GuestStarsMiracle = 0x303005;
        public const int OpenSeaMiracle = 0x303006;
        public const int FlyingSnake = 0x302007;
        public const int GodSummon = 0x303008;
        public const int ManipulatedGaintFrog = 0x302010;
        public const int OrochiOfAncientTimes = 0x302012;
        public const int YasakaKanako = 0x302013;
        public const int GodMiracleOfRain = 0x303014;
        public const int GodMiracleOfOnbashira = 0x303015;
        public const int GodMiracleOfWar = 0x303016;
        public const int GodMiracleOfRevolution = 0x303017;
        public const int Onbashira = 0x302018;
        public const int MoriyaSuwako = 0x302019;
        public const int Frog = 0x302020;
        public const int PlagueOfMishaguchi = 0x303021;
        public const int PlagueOfFrogs = 0x303022;
        public const int PlagueOfCrops = 0x303023;
        public const int PlagueOfHibernation = 0x303024;
        public const int GodWind = 0x303025;
        public const int YoukaiPowerSpoiler = 0x303026;
        public const int LittleShrine = 0x302027;
        public const int ForgottenRecrption = 0x303028;
        public const int OmikujiBomb = 0x303029;
        public const int Bomb1 = 0x303030;
        public const int Bomb2 = 0x303031;
        public const int Bomb3 = 0x303032;
        public const int Bomb4 = 0x303033;

        public const int Youmu = 0x500000;

        public const int StrangeHalfbody = 0x501001;
        public const int SlashOfPresentWorld = 0x503002;
        public const int Meditation = 0x503003;
        public const int FantasyOfEnteringEnlightenment = 0x503004;
        public const int HalfPhantonSlam = 0x503005;
        public const int NetherworldInhabitant = 0x502006;
        public const int Ghost = 0x502007;
        public const int Roukanken = 0x504008;
        public const int TwoHundredYojanaOneSlash = 0x503009;
        public const int CherryBlossomFlashing = 0x503010;
        public const int WheelOfPainOfTheLivingAndDead = 0x503011;
        public const int FiveSignsOfTheDyingDeva = 0x503012;
        public const int KonpakuYouki = 0x502013;
        public const int YoukaiSmith = 0x502014;
        public const int ProcessingPhantoms = 0x502015;
        public const int HalfPhantom = 0x502016;
        /// <summary>
        /// Hakurouken is the last and the largest ID in the Youmu run, 0x504017.
        /// </summary>
        public const int Hakurouken = 0x504017;
    }
    /// <summary>
    /// Sets the shape for predicates that check a card against the engine. Any method that takes a
    /// CardEngine and a Card and returns bool can be passed where this delegate is expected.
    /// </summary>
    public delegate bool CheckConditionDelegate(CardEngine game, Card card);
    /// <summary>
    /// Implemented by nodes that expose a control output for actions, returned by
    /// getActionOutputPort.
    /// </summary>
    public interface IEntryNode
    {
        ControlOutput getActionOutputPort();
    }
    /// <summary>
    /// Implemented by effects that expose a node. The property has only a getter in the contract,
    /// so callers using this interface can read it but not replace it.
    /// </summary>
    public interface IEntryNodeEffect
    {
        Node entryNode { get; }
    }

    /// <summary>
    /// Modes are plain int constants, not an enum, so a field that holds a mode accepts any int.
    /// Only 0 and 1 are named, and an equality test against either constant is false for any other
    /// value.
    /// </summary>
    public static class GameRuleMode
    {
        public const int CUSTOM = 0; //自定义GameRule
        public const int HOMEBREW = 1; //自制条件
    }

    /// <summary>
    /// Each string const here is the source text of a message, and its TranslateMsg attribute
    /// carries a description and, for the log and editor entries, a context value. Templates hold
    /// composite format placeholders such as {0}.
    /// </summary>
    public static class Translations
    {
        /// <summary>
        /// Takes two placeholders: a player fills {0} and an option fills {1}. Passing fewer than
        /// two arguments to string.Format with this template throws FormatException.
        /// </summary>
        [TranslateMsg("游戏事件日志项描述，{0}是玩家，{1}是选项")]
        public const string EVENT_LOG_DESC_TEMPLATE_SELECT = "{0} 选择了 {1}";
        /// <summary>
        /// Holds only {0}, the player, for when the chosen option is not shown, so it needs a
        /// single argument.
        /// </summary>
        [TranslateMsg("游戏事件日志项描述，{0}是玩家")]
        public const string EVENT_LOG_DESC_TEMPLATE_SELECT_NOT_SHOW = "{0} 进行了选择";

        /// <summary>
        /// Context value shared by the log-item-name entries below. It has no TranslateMsg
        /// attribute of its own, and it has to stay const because attribute arguments accept only
        /// compile-time constants.
        /// </summary>
        public const string CONTEXT_GAME_LOG_NAME = "游戏日志名";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SELECT_CARD = "选择";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SET_GEM = "灵力变化";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_ATTACK = "攻击";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DEATH = "死亡";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_PLAY = "使用";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_FAITHDUEL = "信仰对决";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_REVIVE = "复活";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_FATIGUE = "疲劳";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_EQUIP = "装备";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SUMMON = "召唤";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DRAW = "抽牌";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_MILL = "爆牌";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_REVEAL = "揭示";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DISPLAY = "展示";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SEAL = "封印";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_SHACKLE = "禁锢";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_TRAP = "陷阱";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_MISSION = "委托";
        [TranslateMsg("游戏事件日志项名称", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DISCARD = "弃牌";
        /// <summary>
        /// The damage name is only a signed number: an amount of 3 formats to "-3". The minus sign
        /// is part of the template, so a negative argument of -3 would show as "--3".
        /// </summary>
        [TranslateMsg("游戏事件日志项名称-伤害事件（{0}为失去的生命值）", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_DAMAGE = "-{0}";
        /// <summary>
        /// Shows the resulting armor, not the change: armor going from 5 down to 2 formats to
        /// "=&gt;2".
        /// </summary>
        [TranslateMsg("游戏事件日志项名称-护甲值更改事件（{0}为当前护甲值）", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_ARMOR = "=>{0}";
        /// <summary>
        /// A heal of 4 formats to "+4". As with damage, the sign is fixed in the template.
        /// </summary>
        [TranslateMsg("游戏事件日志项名称-治疗事件（{0}为获得的生命值）", context: CONTEXT_GAME_LOG_NAME)]
        public const string EVENT_LOG_ITEM_NAME_HEAL = "+{0}";

        /// <summary>
        /// Second context value, used by the editor parameter names below. It is const for the same
        /// attribute-argument reason as the log-name context.
        /// </summary>
        public const string CONTEXT_NODE_PARAM_NAME = "节点参数名称";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_ENABLE_ACTION = "生效动作";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_DISABLE_ACTION = "失效动作";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TRIGGER_CONDITION = "触发条件";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_AFFECT_CONDITION = "生效条件";
        /// <summary>
        /// {0} is the target's number, so target 2 gives 目标2条件 in the source text.
        /// </summary>
        [TranslateMsg("编辑器/参数名称（{0}为目标的号码）", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_CONDITION = "目标{0}条件";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_PLAYER = "玩家";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_CARD = "卡牌";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_BUFF_DEFINE = "增益定义";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_CARD = "目标卡牌";
        [TranslateMsg("编辑器/参数名称，{0}为目标号码", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_CARD_NUMBER = "目标卡牌{0}";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TARGET_BUFF = "目标增益";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_TAG_LIST = "标签列表";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_PRIORITY = "优先级";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_ACTIVE_PILES = "生效区域";
        [TranslateMsg("编辑器/参数名称", context: CONTEXT_NODE_PARAM_NAME)]
        public const string EDITOR_PARAM_NAME_AFFECT_PILES = "作用区域";
    }

    /// <summary>
    /// String keys for per-card values. The exact spelling and camelCase casing are part of each
    /// key.
    /// </summary>
    public static class CARD
    {
        public const string CURRENT_LIFE = "currentLife";
        public const string ARMOR = "armor";
        public const string SILENCE = "silence";
        public const string ISDEAD = "isDead";
        public const string ISREADY = "isReady";
        public const string ATTACK_TIMES = "attackTimes";
        public const string CHARGED_LEVEL = "chargedLevel";
        public const string IS_USED = "isUsed";

        public const string HAS_SHIELD = "hasShield";
        public const string HAS_STEALTH = "hasStealth";
        public const string IS_FROZEN = "isFrozen";
    }

    /// <summary>
    /// Player keys use PascalCase, while CARD keys use camelCase. An ordinal string comparison
    /// treats "Gem" and "gem" as different keys, so copy the casing exactly.
    /// </summary>
    public static class PLAYER
    {
        public const string ISPREPARED = "IsPrepared";
        public const string GEM = "Gem";
        public const string MAXGEM = "MaxGem";
        public const string FATIGUE = "Fatigue";
        public const string TURNCOUNT = "TurnCount";
        public const string START_DECK = "StartDeck";
    }

    /// <summary>
    /// The single buff key, kept in its own class apart from the card and player keys.
    /// </summary>
    public static class BUFF
    {
        public const string HIDDEN_TO_VISIBLE = "hiddenToVisible";
    }

    /// <summary>
    /// 游戏事件枚举
    /// </summary>
    public enum GameRuleLogicType
    {
        /// <summary>
        /// Values are implicit, from GameStart = 0 to TurnUpdate = 7. Inserting or reordering
        /// members renumbers the later ones, and an integer-based serializer writes those numbers.
        /// </summary>
        GameStart,
        GameEnd,
        PlayerEnter,
        PlayerExit,
        PenaltyDraw,
        Mana,
        Heartstone,
        /// <summary>
        /// The last member, value 7. Members added after it take 8 onward and leave the existing
        /// numbers unchanged.
        /// </summary>
        TurnUpdate
    }


    /// <summary>
    /// 卡牌区域枚举
    /// </summary>
    [System.Flags]
    public enum PileFlag
    {
        /// <summary>
        /// The zero member. With [Flags], Enum.HasFlag(none) is true for every value, so check for
        /// an empty set with == none and check membership with a bitwise AND against a nonzero
        /// flag.
        /// </summary>
        none = 0,

        // 卡牌区域标签
        master = 1 << 0, //大将
        /// <summary>
        /// Each area takes one bit, 1 through 512 for bits 0 to 9, so areas combine with |. For
        /// example, hand | field is 4 | 32 = 36.
        /// </summary>
        init = 1 << 1, //初期状态卡牌
        hand = 1 << 2, //手卡
        skill = 1 << 3, //技巧
        deck = 1 << 4, //卡组
        field = 1 << 5, //场
        grave = 1 << 6, //墓地
        warp = 1 << 7, //传送门
        item = 1 << 8, //道具
        /// <summary>
        /// head takes bit 9, value 512, the highest area bit. all is built from bits 0 through 9,
        /// giving 1023, and an area bit added later is not part of all unless it is listed there
        /// too.
        /// </summary>
        head = 1 << 9,

        //全部的
        all = master | init | hand | skill | deck | field | grave | warp | item | head,

        //复合区域标签
        character = master | field, //可选择的角色区域
        /// <summary>
        /// self and oppo sit above the area bits, at 1024 and 2048, so all does not include them.
        /// This lets one value pair a side with an area: self | hand = 1024 | 4 = 1028.
        /// </summary>
        self = 1 << 10, //自己的，用于换位技能
        oppo = 1 << 11, //对方的，用于操纵技能
        /// <summary>
        /// both is 3072. (value &amp; both) != 0 is true when either side bit is set, while (value
        /// &amp; both) == both needs both bits.
        /// </summary>
        both = self | oppo, //双方的
    }

    /// <summary>
    /// 用于事件描述的接口
    /// </summary>
    public interface IDescribableEventDefine
    {
        /// <summary>
        /// 起源者
        /// </summary>
        DescribableCard getCard(IGame game, EventArg eventArg, IPlayer viewer); //必须提供card参数
        /// <summary>
        /// Returns several described cards, where getCard returns one. Both take the viewer, so the
        /// result can depend on who is looking.
        /// </summary>
        DescribableCard[] getTargets(IGame game, EventArg eventArg, IPlayer viewer); //必须提供target参数或player参数
        /// <summary>
        /// Unlike its neighbors, it takes no viewer and returns a concrete Player rather than an
        /// IPlayer, so its answer cannot vary by viewer.
        /// </summary>
        Player getPlayer(IGame game, EventArg eventArg); //必须提供target参数或player参数
        /// <summary>
        /// This lowercase toString is its own interface method, not an override of object.ToString,
        /// and it takes the viewer. Calling ToString() on an implementer does not reach it.
        /// </summary>
        string toString(IGame game, EventArg eventArg, IPlayer viewer);
        //用于自动翻译
        object[] localizeStringArgs(IGame game, EventArg eventArg, IPlayer viewer);
        /// <summary>
        /// Pairs with localizeStringArgs: the template's placeholders index into that array. A
        /// template with {0} and {1}, such as EVENT_LOG_DESC_TEMPLATE_SELECT, needs at least two
        /// arguments.
        /// </summary>
        string localizeTemplateString(IGame game, EventArg eventArg, IPlayer viewer);
        /// <summary>
        /// Takes no viewer, so the arguments for a log item's name are the same for every player.
        /// </summary>
        object[] localizeLogItemNameArgs(IGame game, EventArg eventArg);
        /// <summary>
        /// Pairs with the arguments above. EVENT_LOG_ITEM_NAME_HEAL, "+{0}", with the arguments [5]
        /// gives "+5". string.Format ignores extra arguments, so a name without placeholders, such
        /// as 抽牌, comes out unchanged.
        /// </summary>
        string localizeLogItemNameTemplate(IGame game, EventArg eventArg);
    }


}
