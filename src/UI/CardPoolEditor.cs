/*
 * Base behaviour for card pool editing screens, plus the display data they work on. Subclasses
 * render a CardPoolDisplayPage in display and list effect names through setUIEffects. The base
 * keeps the unsaved flag in step with the page and fills in default names for unnamed effects
 * before they are listed. Card picking is a two-step exchange: displayCardSelectPanel remembers
 * the requesting source and opens the pool view, then a card click hands the chosen CardDefine to
 * onCardSelected and forgets the source, while cancel only forgets it. CardPoolDisplayObject wraps
 * one of four define kinds and matches others by pool ID and define ID.
 */
using BJSYGameCore;
using BJSYGameCore.UI;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using UI.Editor;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    // 卡包编辑器（抽象类）
    internal abstract class CardPoolEditor : Controllers.GameObjectCtrl<Controllers.MainSceneCtrl>
    {
        // 翻译上下文
        public const string CONTEXT_EFFECT_EDITOR = "效果编辑器";

        [MukioI18n.TranslateMsg("效果默认名称的模板（{0}为效果名，{1}为效果序号）", CONTEXT_EFFECT_EDITOR)]
        public const string CARD_EFFECT_DEFAULT_NAME_TEMPLATE = "{0}{1}";

        [SerializeField] protected Controllers.EffectEditorCtrl _effectEditorCtrl;             // 效果编辑器控制器
        [SerializeField] protected GraphEditorPanelCtrl _graphEditor;    // 图编辑器面板控制器
        [SerializeField] private GameObject _cardPoolViewPanelObj;       // 卡池视图面板对象
        [SerializeField] private Controllers.CardPoolViewPanelCtrl _cardPoolViewPanelCtrl; // 卡池视图面板控制器
        [SerializeField] private Button _cancelCardPoolSelectButton;    // 取消选择卡牌池按钮

        /// <summary>
        /// Set and cleared together with displayInfo.unsaved by markUnsaved and clearUnsaved.
        /// </summary>
        public bool hasUnsavedChanges { get; protected set; }     // 是否有未保存更改

        // 当前显示信息
        public CardPoolDisplayPage displayInfo { get; protected set; }

        public abstract Task display(CardPoolDisplayPage info); // 显示
        public virtual void hide()             // 隐藏
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Flags both the editor and the current page, so the unsaved mark also travels with the
        /// page object; with a null page only the editor flag changes.
        /// </summary>
        public virtual void markUnsaved()
        {
            hasUnsavedChanges = true;
            if (displayInfo != null) displayInfo.unsaved = true;
        }

        public virtual void clearUnsaved()
        {
            hasUnsavedChanges = false;
            if (displayInfo != null) displayInfo.unsaved = false;
        }

        protected virtual void Awake()
        {
            _cardPoolViewPanelCtrl.onClickCard += onClickCardPoolViewCard; // 订阅卡牌点击事件
            // Hover popups are keyed by the item's card: enter adds a local popup for the hovered
            // define, and exit removes the popup for that same card.
            _cardPoolViewPanelCtrl.onCardHoverEnter += (item, def) => { scene.addLocalCardPopup(item.card, def); }; // 订阅卡牌悬停进入事件
            _cardPoolViewPanelCtrl.onCardHoverExit += (item, def) => { scene.removeCardPopup(item.card); }; // 订阅卡牌悬停退出事件
            _cancelCardPoolSelectButton.onClick.AddListener(onClickCancelCardPoolSelectButton); // 订阅取消选择卡牌池按钮点击事件
        }

        /// <summary>
        /// Hides the pool view on any click but reports the pick only when a request is pending;
        /// the source is cleared afterwards so a later click is not delivered to the same requester
        /// again.
        /// </summary>
        private void onClickCardPoolViewCard(CardDefine cardDefine)
        {
            _cardPoolViewPanelObj.SetActive(false);
            if (_cardSelectSource == null) return;
            onCardSelected(_cardSelectSource, cardDefine);
            _cardSelectSource = null;
        }

        /// <summary>
        /// Requester of the pending card pick; set by displayCardSelectPanel and reset to null by a
        /// card click or by cancel.
        /// </summary>
        private ICardSelectSource _cardSelectSource = null;

        private void onClickCancelCardPoolSelectButton()
        {
            _cardPoolViewPanelObj.SetActive(false);
            _cardSelectSource = null;
        }

        // 更新效果列表
        protected void updateEffectList(GeneratedEffect[] effects)
        {
            // Fetches the editor's current effect so its position in the new array can be reported
            // as the active index; the index stays -1 when no entry matches it with ==.
            GeneratedEffect currentEffect = _effectEditorCtrl.getCurrentEffect(); // 获取当前效果
            int currentIndex = -1; // 当前效果索引
            string[] names = new string[effects.Length];
            for (int i = 0; i < effects.Length; i++)
            {
                GeneratedEffect effect = effects[i];
                // Empty names are written back onto the effect itself, numbered by 1-based
                // position, so an unnamed third effect gets number 3; because the name is stored,
                // later calls keep it even if the effect moves.
                if (string.IsNullOrEmpty(effect.name)) effect.name = getEffectDefaultName(effect, i + 1); // 如果效果名为空，则使用默认名称
                names[i] = effect.name;
                if (currentEffect == effect) currentIndex = i;
            }
            setUIEffects(names, currentIndex); // 设置 UI 效果
        }

        // 获取效果默认名
        protected string getEffectDefaultName(GeneratedEffect effect, int num)
        {
            // Takes the type name from getEffectNames at the effect's type index; when the name
            // list is null it falls back to the translated generic word for an effect.
            string typeName = game.card.getEffectNames()?[game.card.getEffectTypeIndex(effect)] ?? game.lang._("效果名", "效果"); // 获取效果类型名
            // The template puts {0}, the type name, directly before {1}, the number, so type name
            // Damage and number 2 give Damage2 when the template is used untranslated.
            return game.lang._(CARD_EFFECT_DEFAULT_NAME_TEMPLATE, typeName, num); // 返回默认名称
        }

        protected abstract void setUIEffects(string[] names, int activeIndex); // 设置 UI 效果

        protected ICardPoolReference[] getCardPoolReferenceEnv() => game.editor.getEnvCardPoolRefs();
        protected ICardPoolReference getCardPoolReference(long cardPoolId) => game.editor.getCardPoolReference(cardPoolId);
        protected ICardPoolReference getCurrentCardPoolRef() => game.editor.getCurrentCardPoolReference();

        /// <summary>
        /// Subclass hook that receives the source which opened the panel and the clicked define;
        /// the default does nothing.
        /// </summary>
        protected virtual void onCardSelected(ICardSelectSource source, CardDefine cardDefine) { }

        protected async Task displayCardSelectPanel(ICardSelectSource source, long[] cardPoolFiltersId = null, DefineReference[] characterRefs = null, System.Predicate<CardDefine> cardFilter = null)
        {
            // The source is stored before the await so the click handler can find it; the panel
            // object is shown only after the view has finished loading.
            _cardSelectSource = source;
            // Only environment pools that exist locally are offered, identified by CardPoolID; the
            // optional pool filters, character refs and predicate are passed through unchanged.
            long[] poolIDs = getCardPoolReferenceEnv().Where(poolRef => game.card.isLocalCardPoolRefExists(poolRef)).Select(r => r.CardPoolID).ToArray(); // 获取卡牌池ID数组
            await _cardPoolViewPanelCtrl.display(poolIDs, cardPoolFiltersId, characterRefs, cardFilter); // 显示卡牌池视图面板
            _cardPoolViewPanelObj.SetActive(true);
        }
    }

    // 卡包显示界面项
    public class CardPoolDisplayPage
    {
        public long cardPoolId;                // 卡包ID
        public CardPoolDisplayObject displayObj; // 显示对象
        public object[] skins;                 // 皮肤列表
        /// <summary>
        /// Mirrors the editor's hasUnsavedChanges while this page is its displayInfo.
        /// </summary>
        public bool unsaved;                   // 是否未保存
    }

    // 卡包显示对象
    public class CardPoolDisplayObject
    {
        /// <summary>
        /// Records which of the four define properties the constructor filled; getObj switches on
        /// it.
        /// </summary>
        public enum Type
        {
            Card,
            Buff,
            Action,
            RuleLogic,
        }

        public CardDefine cardDefine { get; private set; } // 卡牌定义
        public GeneratedBuffDefine buffDefine { get; private set; } // Buff定义
        public GeneratedActionDefine actionDefine { get; private set; } // 行动定义
        public TouhouHeartstone.GeneratedRuleLogic ruleLogic { get; private set; } // 规则逻辑
        public Type type { get; private set; } // 类型

        /// <summary>
        /// Each constructor sets one define property and the matching type, leaving the other three
        /// null.
        /// </summary>
        public CardPoolDisplayObject(CardDefine card)
        {
            cardDefine = card;
            type = Type.Card;
        }

        public CardPoolDisplayObject(GeneratedBuffDefine buff)
        {
            buffDefine = buff;
            type = Type.Buff;
        }

        public CardPoolDisplayObject(GeneratedActionDefine action)
        {
            actionDefine = action;
            type = Type.Action;
        }

        public CardPoolDisplayObject(TouhouHeartstone.GeneratedRuleLogic logic)
        {
            ruleLogic = logic;
            type = Type.RuleLogic;
        }

        public object getObj()
        {
            switch (type)
            {
                case Type.Card: return cardDefine;
                case Type.Buff: return buffDefine;
                case Type.Action: return actionDefine;
                case Type.RuleLogic: return ruleLogic;
            }
            // Reached only if type holds a value outside the four named members.
            return null;
        }

        /// <summary>
        /// Compares against whatever define the other wrapper holds, so two wrappers match under
        /// the same rules as compareObj.
        /// </summary>
        public bool compare(CardPoolDisplayObject obj)
        {
            return compareObj(obj.getObj());
        }

        public bool compareObj(object obj)
        {
            // Identity is pool ID plus define ID, not reference, so two separate CardDefine
            // instances with cardPoolId 5 and id 10 match; a kind mismatch falls through the
            // remaining checks, whose defines are null, and ends at false.
            if (cardDefine != null)
            {
                if (obj is CardDefine card)
                {
                    return cardDefine.cardPoolId == card.cardPoolId && cardDefine.id == card.id;
                }
            }
            if (buffDefine != null)
            {
                if (obj is GeneratedBuffDefine buff)
                {
                    return buffDefine.cardPoolId == buff.cardPoolId && buffDefine.id == buff.id;
                }
            }
            if (actionDefine != null)
            {
                if (obj is GeneratedActionDefine action)
                {
                    // Actions are matched on defineId rather than id.
                    return actionDefine.cardPoolId == action.cardPoolId && actionDefine.defineId == action.defineId;
                }
            }
            if (ruleLogic != null)
            {
                if (obj is TouhouHeartstone.GeneratedRuleLogic logic)
                {
                    return ruleLogic.cardPoolId == logic.cardPoolId && ruleLogic.id == logic.id;
                }
            }
            return false;
        }
    }
}
