/*
 * Holds general-purpose UI text as further constants on the partial StringTable class: button
 * labels, dialog titles, fallbacks, account messages and language names. Each is marked with
 * TranslateMsg, and none passes a context.
 */
using MukioI18n;

namespace Game
{
    public partial class StringTable
    {
        [TranslateMsg("所有按钮上通用的确认")]
        public const string CONFIRM = "确认";
		[TranslateMsg("所有按钮通用的是")]
		public const string YES = "是";
        [TranslateMsg("所有按钮通用的否")]
        public const string NO = "否";
		[TranslateMsg("所有按钮通用的返回")]
		public const string RETURN = "返回";
        [TranslateMsg("所有提示通用的警告")]
        public const string WARNING = "警告";
        [TranslateMsg("所有提示通用的错误")]
        public const string ERROR = "错误";
		[TranslateMsg("所有玩家非法操作的提示")]
		public const string INVALID_OPERATION = "非法操作";
		[TranslateMsg("通用的无")]
		public const string NONE = "无";
		[TranslateMsg("通用的对话框标题")]
		public const string HINT_TITLE = "提示";
		[TranslateMsg("在发现界面提示玩家选择一张卡牌")]
		public const string HINT_SELECT_A_CARD = "选择一张卡牌";
		[TranslateMsg("所有按钮通用的删除")]
		public const string DELETE = "删除";
		[TranslateMsg("所有按钮通用的编辑")]
		public const string EDIT = "编辑";
        [TranslateMsg("所有按钮通用的取消")]
        public const string CANCEL = "取消";
        /// <summary>
        /// A caller passes the already shortened content list as {0}, so "A, B" becomes "A, B...".
        /// The template only appends three dots and trims nothing itself.
        /// </summary>
        [TranslateMsg("多个内容显示达到上限时的省略写法（{0}：内容列表）")]
        public const string TRIMMED_COTENTS = "{0}...";
        [TranslateMsg("通用的重启游戏对话框按钮")]
        public const string RESTART_GAME = "重启游戏";
        [TranslateMsg("通用的继续游戏对话框按钮")]
        public const string CONTINUE_GAME = "继续游戏";
        [TranslateMsg("通用的未知人物")]
        public const string UNKNOWN_CHARACTER = "未知人物";
		/// <summary>
		/// Page label template: formatting with 3 gives 第3页, with the number inserted as given.
		/// </summary>
		[TranslateMsg("通用页码模板,{0}为当前页码")]
		public const string PAGE_NUMBER_TEMPLATE ="第{0}页";
        [TranslateMsg("找不到某些内容时的占位符")]
        public const string UNKNOWN = "未知";
        [TranslateMsg("找不到用户时的占位符")]
        public const string UNKNOWN_USER = "未知用户";
        [TranslateMsg("所有提示通用的重试")]
        public const string RETRY = "重试";
        [TranslateMsg("所有提示通用的跳过")]
        public const string SKIP = "跳过";

        /// <summary>
        /// Both account messages share the note for network errors. One reports a wrong email or
        /// password, the other an empty password.
        /// </summary>
        [TranslateMsg("网络错误")]
        public const string ACCOUNT_EMAIL_OR_PASSWORD_WRONG = "邮箱或密码错误";
        [TranslateMsg("网络错误")]
        public const string ACCOUNT_PASSWORD_NULL = "密码不能为空";

        /// <summary>
        /// Each language option is written in the source language, so every option names a language
        /// rather than being spelled in it.
        /// </summary>
        [TranslateMsg("语言选项，简体中文")]
        public const string LANGUAGE_ZH_HANS = "简体中文";
        [TranslateMsg("语言选项，英文")]
        public const string LANGUAGE_EN_US = "英文";
        [TranslateMsg("语言选项，日文")]
        public const string LANGUAGE_JA = "日文";

        [TranslateMsg]
        public const string ASK_LATER = "稍后再说";
    }
}
