/*
 * Holds player-facing game text as compile-time string constants on the partial StringTable class;
 * the class's other parts add editor and general text. Each constant is marked with TranslateMsg.
 * Most also carry a note on where the text appears, and some pass a context constant as well. Code
 * elsewhere reads the constants by name. Because they are const, C# copies each value into every
 * caller when it compiles, so changing a text means rebuilding the code that uses it.
 */
using MukioI18n;

namespace Game
{
    public partial class StringTable
    {
        /// <summary>
        /// The update prompt comes in two forms. The first asks a yes-or-no question about
        /// downloading the newer build. The second is a statement for when no download link is
        /// available, and it asks the player to update by hand from the official site.
        /// </summary>
        [TranslateMsg("发现了新版本的游戏，询问玩家是否要打开一个外部链接进行下载")]
        public const string WANNA_DOWNLOAD_NEW_VERSION = "发现了更新版本的游戏，是否下载？";
        [TranslateMsg("发现了新版本的游戏，但是没有适合的下载链接")]
        public const string INVALID_DOWNLOAD_URL = "发现了更新版本的游戏，但无法获取下载链接。请访问官网手动更新游戏。";

        /// <summary>
        /// Per its note, this is the player name shown for the computer-controlled side; the text
        /// itself means local player.
        /// </summary>
        [TranslateMsg("人机的玩家名")]
        public const string LOCAL_PLAYER = "本地玩家";

        /// <summary>
        /// Labels for the card browser. The two sort options order cards by cost or by name, and
        /// the neutral entry is the filter option for neutral cards. The cost label uses the same
        /// resource word that later appears in the gem-setting event names.
        /// </summary>
        [TranslateMsg("浏览卡牌界面中按费用排序选项")]
        public const string CARDVIEW_SORTTYPE_COST = "灵力";
        [TranslateMsg("浏览卡牌界面中按名称排序选项")]
        public const string CARDVIEW_SORTTYPE_NAME = "名称";
        [TranslateMsg("浏览卡牌界面中的中立卡牌筛选选项")]
        public const string CARDVIEW_CHARACTER_NEUTRAL = "中立";
        /// <summary>
        /// The default name for a new deck is fixed text with no counter placeholder, so any
        /// numbering of several new decks would have to be added by the caller.
        /// </summary>
        [TranslateMsg("构筑卡牌界面中新建卡组的默认名称")]
        public const string BUILD_NEW_DECK_DEFAULT_NAME = "新建卡组";
        /// <summary>
        /// The three deck-building tips are plain sentences without placeholders. Each names in
        /// words the limit that was reached (deck size, copies of one card, or what the deck's
        /// character may carry) but never shows a number.
        /// </summary>
        [TranslateMsg("当达到一副卡组可以携带的卡牌数量上限时的提示")]
        public const string BUILD_TIP_DECK_MAX_SIZE = "你不能在一副卡组中携带更多卡牌";
        [TranslateMsg("当达到一张卡牌携带数量上限的时候的提示")]
        public const string BUILD_TIP_CARD_MAX_COUNT = "你不能携带更多同一张卡牌";
        [TranslateMsg("当卡组添加角色无法携带的卡牌的时候的提示")]
        public const string BUILD_TIP_CARD_CARRY_LIMIT = "你不能将这张卡牌添加到卡组中，因为卡组使用的角色无法携带它";
        /// <summary>
        /// TranslateMsg with no arguments marks a text without a note. The upload prompt warns that
        /// uploading overwrites the cloud copy, while the download prompt warns that merging may
        /// overwrite some local decks.
        /// </summary>
        [TranslateMsg]
        public const string BUILD_CONFIRM_UPLOAD = "卡组数据上传功能将会覆盖您在云端的数据，是否上传？";
        [TranslateMsg]
        public const string BUILD_CONFIRM_DOWNLOAD = "卡组数据下载功能将会从云端同步你的卡组数据并与本地数据合并，可能会覆盖本地的某些卡组，是否下载？";
        [TranslateMsg]
        public const string BUILD_DECK_UPLOAD_COMPLETE = "卡组上传完毕";
        [TranslateMsg]
        public const string BUILD_DECK_DOWNLOAD_COMPLETE = "卡组下载完毕";
        /// <summary>
        /// The \n escape puts a real line break in the string. It splits the message into a
        /// headline about a malformed or incompatible deck code and a second line asking the player
        /// to check the copied code.
        /// </summary>
        [TranslateMsg]
        public const string BUILD_ERROR_DECKCODE_FORMATE_ERROR = "卡组代码格式错误或与此版本不兼容。\n请检查组卡代码是否复制完整，或卡组是否使用了新版本游戏导出。";
        /// <summary>
        /// Template with one placeholder filled by the failure detail. string.Format with "bad
        /// header" yields the failure heading, a line break, then "bad header".
        /// </summary>
        [TranslateMsg]
        public const string BUILD_ERROR_IMPORT_FAILED = "导入失败\n{0}";
        /// <summary>
        /// In this leave-without-saving prompt, the \n separates the warning that changes will be
        /// lost from the closing question, so the text reads as a yes-or-no dialog.
        /// </summary>
        [TranslateMsg]
        public const string BUILD_CONFIRM_EXIT_WITHOUT_SAVE = "卡组尚未保存，退出后现有变更将丢失。\n是否退出？";
        /// <summary>
        /// Fallback name used for a card that its note calls unknown.
        /// </summary>
        [TranslateMsg("未知卡牌的名字")]
        public const string BUILD_UNKNOWN_CARD_NAME = "未知卡牌";

        /// <summary>
        /// Context constants are const so they can be passed as attribute arguments, which C#
        /// requires to be constant expressions. Every pile name below passes CONTEXT_PILE_NAME, so
        /// changing this value changes the context of all eleven pile entries at once.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_PILE_NAME = "牌堆名";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_INIT = "初始手牌";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_WARP = "暂存区";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_FIELD = "战场";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_HAND = "手牌";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_DECK = "牌库";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_GRAVE = "墓地";
        /// <summary>
        /// PILE_NAME_MASTER, PILE_NAME_SKILL and PILE_NAME_ITEM hold the same texts as
        /// CARD_TYPE_MASTER, CARD_TYPE_SKILL and CARD_TYPE_ITEM. Within each pair, only the note
        /// and the context argument differ.
        /// </summary>
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_MASTER = "英雄";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_SKILL = "技能";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_ITEM = "道具";
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_DELAY = "延迟";
        /// <summary>
        /// PILE_NAME_ANY is the wildcard entry, meaning any pile, and uses the same context as the
        /// concrete pile names.
        /// </summary>
        [TranslateMsg("牌堆名称", CONTEXT_PILE_NAME)]
        public const string PILE_NAME_ANY = "任意";

        /// <summary>
        /// The servant target type has the same text as CARD_TYPE_SERVANT but passes no context,
        /// unlike that entry. The two are therefore marked apart only by their notes.
        /// </summary>
        [TranslateMsg("游戏中卡牌可选的目标类型之角色")]
        public const string GAME_TARGET_TYPE_CHARACTER = "角色";
        [TranslateMsg("游戏中卡牌可选的目标类型之仆从")]
        public const string GAME_TARGET_TYPE_SERVANT = "仆从";

        /// <summary>
        /// Names for how a card value is changed: add, subtract, multiply, divide and set to. The
        /// three _PROP entries add the word for property to add, subtract and set, giving separate
        /// labels for property forms of those three operations. Multiply and divide have no such
        /// form.
        /// </summary>
        [TranslateMsg("游戏中卡牌的属性修改类型之增加")]
        public const string GAME_CARD_PROP_MODIFY_ADD = "增加";
        [TranslateMsg("游戏中卡牌的属性修改类型之减少")]
        public const string GAME_CARD_PROP_MODIFY_SUB = "减少";
        [TranslateMsg("游戏中卡牌的属性修改类型之乘以")]
        public const string GAME_CARD_PROP_MODIFY_MUL = "乘以";
        [TranslateMsg("游戏中卡牌的属性修改类型之除以")]
        public const string GAME_CARD_PROP_MODIFY_DIV = "除以";
        [TranslateMsg("游戏中卡牌的属性修改类型之变为")]
        public const string GAME_CARD_PROP_MODIFY_SETTO = "变为";
        [TranslateMsg("游戏中卡牌的属性修改类型之增加属性")]
        public const string GAME_CARD_PROP_MODIFY_ADD_PROP = "增加属性";
        [TranslateMsg("游戏中卡牌的属性修改类型之减少属性")]
        public const string GAME_CARD_PROP_MODIFY_SUB_PROP = "减少属性";
        [TranslateMsg("游戏中卡牌的属性修改类型之变为属性")]
        public const string GAME_CARD_PROP_MODIFY_SETTO_PROP = "变为属性";

        /// <summary>
        /// All five card type names share CONTEXT_CARD_TYPE_NAME: servant, spell, item, hero and
        /// skill. Three of these texts recur as pile names under the pile context.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_CARD_TYPE_NAME = "卡牌类型名";
        [TranslateMsg("卡牌类型名", CONTEXT_CARD_TYPE_NAME)]
        public const string CARD_TYPE_SERVANT = "仆从";
        [TranslateMsg("卡牌类型名", CONTEXT_CARD_TYPE_NAME)]
        public const string CARD_TYPE_SPELL = "法术";
        [TranslateMsg("卡牌类型名", CONTEXT_CARD_TYPE_NAME)]
        public const string CARD_TYPE_ITEM = "道具";
        [TranslateMsg("卡牌类型名", CONTEXT_CARD_TYPE_NAME)]
        public const string CARD_TYPE_MASTER = "英雄";
        [TranslateMsg("卡牌类型名", CONTEXT_CARD_TYPE_NAME)]
        public const string CARD_TYPE_SKILL = "技能";

        /// <summary>
        /// Fallback name and description for a buff that its note calls unknown. The description is
        /// a light-hearted line ending in a Chinese ellipsis.
        /// </summary>
        [TranslateMsg("增益名称")]
        public const string BUFF_NAME_UNKNOWN = "未知增益";
        [TranslateMsg("未知增益的描述")]
        public const string BUFF_DESC_UNKNOWN = "不知道这是干什么的……";

        /// <summary>
        /// Every keyword name passes CONTEXT_KEYWORD_NAME. Several texts are shared with other
        /// groups under different contexts. For example, the spell damage and damage reduction
        /// keywords match CARD_PROP_NAME_SPELL_DAMAGE and CARD_PROP_NAME_DAMAGE_REDUCE.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_KEYWORD_NAME = "关键词名称";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_TAUNT = "守卫";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_CHARGE = "先攻";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_RUSH = "速攻";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_SHIELD = "护盾";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_STEALTH = "隐匿";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_PERMANENT_STEALTH = "永久隐匿";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_DRAIN = "吸血";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_POISONOUS = "致命";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_ELUSIVE = "魔免";
        /// <summary>
        /// KEYWORD_NAME_FREEZE holds the passive form, being restrained, and equals
        /// CARD_PROP_NAME_IS_SHACKLED. KEYWORD_NAME_SHACKLE further down holds the bare verb, so
        /// choose between them by text rather than by name.
        /// </summary>
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_FREEZE = "被禁锢";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_PERMANENT_FROZEN = "永久禁锢";
        /// <summary>
        /// KEYWORD_NAME_CAN_BE_CHARGED and KEYWORD_NAME_CHARGED differ only by a leading word for
        /// can, giving two distinct keyword labels.
        /// </summary>
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_CAN_BE_CHARGED = "可蓄力";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_UNIQUE = "唯一";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_AUTOCAST = "自动施放";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_CANTATTACK = "无法攻击";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_WINDFURY = "双击";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_IMMUNITY = "无敌";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_TRAP = "陷阱";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_MISSION = "委托";
        /// <summary>
        /// The battlecry and deathrattle texts recur in the editor strings as the PLAYED and
        /// LASTWORDS effect tags, each under its own context. The battlecry text also recurs as the
        /// COMEONSTAGE event name.
        /// </summary>
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_BATTLECRY = "宣言";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_DEATHRATTLE = "遗言";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_UNKNOWN = "未知关键词";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_CHARGED = "蓄力";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_SHACKLE = "禁锢";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_SEAL = "封印";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_FAITHDUEL = "信仰对决";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_UNPLAYABLE = "无法使用";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_ELEMENTAL_SPELL = "元素法术";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_DOWSE = "寻觅";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_ILLUSIVE = "幻象";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_VANISH = "消失";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_SPELL_DAMAGE = "法术伤害";
        [TranslateMsg("关键词名称", CONTEXT_KEYWORD_NAME)]
        public const string KEYWORD_NAME_DAMAGE_REDUCTION = "减伤";

        /// <summary>
        /// Servant race labels share one note and pass no context. CARD_TAG_ELEMENTAL has the same
        /// text as EDITOR_PARAM_NAME_ELEMENT in the editor strings.
        /// </summary>
        [TranslateMsg("仆从种族")]
        public const string CARD_TAG_FAIRY = "妖精";
        [TranslateMsg("仆从种族")]
        public const string CARD_TAG_MECH = "机械";
        [TranslateMsg("仆从种族")]
        public const string CARD_TAG_DEMON = "恶魔";
        [TranslateMsg("仆从种族")]
        public const string CARD_TAG_ELEMENTAL = "元素";
        [TranslateMsg("仆从种族")]
        public const string CARD_TAG_BEAST = "妖兽";
        [TranslateMsg("仆从种族")]
        public const string CARD_TAG_GOD = "神明";
        [TranslateMsg("仆从种族")]
        public const string CARD_TAG_GHOST = "幽灵";

        /// <summary>
        /// Spell tag labels are single characters naming fire, metal, wood, water, earth, sun and
        /// moon. GAME_TAG_UNKNOWN is the fallback and carries a broader note about card tags in
        /// general.
        /// </summary>
        [TranslateMsg("游戏中的法术标签火")]
        public const string GAME_TAG_FIRE = "火";
        [TranslateMsg("游戏中的法术标签金")]
        public const string GAME_TAG_METAL = "金";
        [TranslateMsg("游戏中的法术标签木")]
        public const string GAME_TAG_WOOD = "木";
        [TranslateMsg("游戏中的法术标签水")]
        public const string GAME_TAG_WATER = "水";
        [TranslateMsg("游戏中的法术标签土")]
        public const string GAME_TAG_EARTH = "土";
        [TranslateMsg("游戏中的法术标签日")]
        public const string GAME_TAG_SUN = "日";
        [TranslateMsg("游戏中的法术标签月")]
        public const string GAME_TAG_MOON = "月";
        [TranslateMsg("游戏中的卡牌标签")]
        public const string GAME_TAG_UNKNOWN = "未知标签";

        /// <summary>
        /// Card property names share CONTEXT_CARD_PROPERTY. Some read as states, such as dying,
        /// sealed or ready; others name numbers, such as attack, life and cost. The last three name
        /// keywords, custom properties and tags.
        /// </summary>
        [TranslateContext]
        public const string CONTEXT_CARD_PROPERTY = "卡牌属性";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_ISDEAD = "濒死";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_CURRENT_LIFE = "当前生命值";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_ARMOR = "护甲值";
        /// <summary>
        /// CARD_PROP_NAME_SILENCED uses the same seal word as KEYWORD_NAME_SEAL. The editor node
        /// named silence uses a different word.
        /// </summary>
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_SILENCED = "被封印";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_ISREADY = "已就绪";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_ATTACK_TIMES = "攻击次数";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_HAS_STEALTH = "具有隐匿";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_HAS_BARRIER = "具有护盾";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_IS_SHACKLED = "被禁锢";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_COST = "灵力值消耗";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_ATTACK = "攻击力";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_LIFE = "生命值";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_SPELL_DAMAGE = "法术伤害";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_DAMAGE_REDUCE = "减伤";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_KEYWORDS = "关键词";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_CUSTOM_PROPERTY = "自定义属性";
        [TranslateMsg("卡牌属性名", CONTEXT_CARD_PROPERTY)]
        public const string CARD_PROP_NAME_CARD_TAG = "标签";

        /// <summary>
        /// The one placeholder takes the card ID: formatting with 42 yields the sentence saying
        /// that no card with ID 42 exists. ERROR_INVALID_IN_VISITOR_MODE tells a guest that the
        /// feature is unavailable.
        /// </summary>
        [TranslateMsg]
        public const string ERROR_CARD_WITH_ID_NOT_EXISTS = "不存在ID为{0}的卡。";
        [TranslateMsg]
        public const string ERROR_INVALID_IN_VISITOR_MODE = "游客无法使用此功能。";
    }
}
