/*
 * Runs the card pool editor screen, which has a list of local card pools, an edit panel for one
 * pool, and nested editors for cards, buffs, actions and rule logics. display(true) fills
 * _cardPoolIdList and shows the list. display(false, index) loads the chosen pool and makes it
 * current through setCurrentCardPool, which keeps one CardPoolInfo clone per pool in
 * _cardPoolInfoClones; pool-level edits go into that clone, and the pool id is added to
 * _unsavedCardPools, which drives the title's unsaved mark and the save prompts. Opening an item
 * pushes it on _displayObjectStack and takes a cached or freshly cloned page from
 * _displayPagePool; closing pops back to the previous item or to the edit panel. Saving goes
 * through trySaveCardPool, while returnToView discards unsaved changes by reloading the pool from
 * disk.
 */
using UI;
using Game;
using MukioI18n;
using MukioPlugins.NativeGallery;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using TouhouHeartstone;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Controllers
{
  /// <summary>
  /// Reaches the sub-editors, card popups, the multi-select panel and the waiting blocker through
  /// scene, and the card, language, dialog and editor services through game.
  /// </summary>
  internal class EditorCtrl : GameObjectCtrl<MainSceneCtrl>
  {
    #region Constants
    /// <summary>
    /// Shown by showSaveCurrentCardPoolDialog only outside the Unity editor, when a changed innate
    /// pool is about to be left; that variant offers no save option.
    /// </summary>
    [Translate("卡池编辑器/退出跨卡池编辑器/提示经典卡池被修改")]
    public const string EDITOR_TRY_TO_SAVE_STANDARD_CARDPOOL = "您对经典卡池进行了更改，但该卡池无法被修改。\n是否要离开该卡池？";
    [Translate("卡池编辑器/退出跨卡池编辑器/提示要求保存卡池（{0}是卡池名）")]
    public const string EDITOR_NEED_TO_SAVE_CARDPOOL = "您对卡池({0})进行了更改，是否要保存该卡池？";
    /// <summary>
    /// Filled by getTitleText: {0} is the translated editor name and {1} is either the translated
    /// unsaved mark or an empty string.
    /// </summary>
    [Translate("编辑器/标题模板，{0}为编辑器名称，{1}为未保存标识（星号）")]
    public const string EDITOR_TITLE_TEMPLATE = "· {0}{1} ·";
    [Translate("编辑器/未保存标识（星号）")]
    public const string EDITOR_UNSAVED_MARK = "*";
    [Translate("卡池编辑器/标题")]
    public const string EDITOR_TITLE = "编辑器";
    [Translate("卡池编辑器/导出卡池前要求先保存")]
    private const string EXPORT_BEFORE_SAVE = "当前卡池含有未保存的修改，请在导出前保存修改";
    [Translate("卡池编辑器/未知自定义动作")]
    private const string EDITOR_UNKNOWN_ACTION_NAME = "未知自定义动作";
    [Translate("卡池编辑器/未知自定义规则")]
    private const string EDITOR_UNKNOWN_RULE_NAME = "未知自定义规则";
    /// <summary>
    /// {0} receives at most four names joined by commas, with an ellipsis appended when there are
    /// more hints (see hasObsoleteNodes).
    /// </summary>
    [Translate("尝试保存具有过时节点的卡池时的警告。（{0}：过时节点列表）")]
    private const string EDITOR_WARNING_OBSOLETE_NODES_TEMPLATE = "以下内容包含过时的节点：\n{0}\n是否保存卡池？";
    /// <summary>
    /// {0} receives at most five dependency names, with an ellipsis appended when there are more
    /// (see showDependencyCycleDialog).
    /// </summary>
    [Translate("尝试设置循环卡池依赖时的警告。（{0}：过时节点列表）")]
    private const string EDITOR_WARNING_CYCLE_DEPENDENCY = "以下卡池依赖包含对该卡池的依赖，会导致卡池循环依赖：\n{0}\n请取消该依赖后再试。";
    /// <summary>
    /// Shown when any translation of the pool name, or its raw key, contains a character that
    /// Path.GetInvalidFileNameChars reports.
    /// </summary>
    [Translate("卡池名称非法时的警告。")]
    private const string EDITOR_WARNING_CARD_POOL_NAME_INVALID = "无法保存卡池：卡池名称中包含非法字符。";
    [Translate("{0}是路径")]
    private const string EXPORT_SUCCESS = "卡池已导出至 {0}";
    [Translate("导入卡池成功")]
    private const string IMPORT_SUCCESS = "卡池已导入";
    [Translate("卡池编辑器-创建规则选项")]
    public const string RULE_NAME_EVENT_LOGIC = "事件规则";
    [Translate("卡池编辑器-删除规则警告，{0}为规则的名字")]
    public const string EDITOR_WARNING_DELETE_RULE = "确定要删除自定义规则“{0}”？";
    [Translate("卡池编辑器-删除卡池依赖警告，{0}为卡池的名字+卡池版本")]
    public const string EDITOR_WARNING_DELETE_DEPENDENCY = "确定要删除卡池依赖“{0}”？";
    [Translate("卡池编辑器-选择卡池面板的标题")]
    public const string EDITOR_TITLE_SELECT_CARD_POOL = "选择卡池";

    /// <summary>
    /// Title given to the dependency picker opened by onClickAddCardPoolDepButtonCallback.
    /// </summary>
    public const string EDITOR_TITLE_SELECT_CARD_POOL_DEPENDENCY = "选择要添加的依赖卡池";
    #endregion


    #region Variables and Properties
    #region UI
    /// <summary>
    /// Awake fills this from the children only when it was not assigned beforehand; every UI event
    /// is subscribed on it.
    /// </summary>
    private UI.EditorPanel _ui;
    #endregion

    /// <summary>
    /// Source of the next paste, set by copyCard; updatePasteButton resets it to null once the
    /// define no longer resolves in its local pool.
    /// </summary>
    private DefineReference _copyingCard;

    /// <summary>
    /// Id of the first pool opened through display(false) since the list was last shown, or -1.
    /// needToSaveCurrentCardPoolOnEditorClose never prompts for this pool; its unsaved changes are
    /// handled when leaving the edit panel.
    /// </summary>
    private long _firstOpenedCardPoolId;
    /// <summary>
    /// Sub-editor that is currently shown. closeCurrentEditor sets it to null and then sets it
    /// again only while stack entries remain.
    /// </summary>
    private UI.CardPoolEditor _currentEditor;
    [SerializeField] private CardPoolViewPanelCtrl _cardPoolViewPanelCtrl;
    [SerializeField] private bool _hasUnsavedChanges;
    /// <summary>
    /// Pool ids in list order; indexes coming from the list UI (open, delete) are positions in this
    /// list, so it must change together with updateCardPoolListUI.
    /// </summary>
    private List<long> _cardPoolIdList = new List<long>();
    /// <summary>
    /// Ids of pools with changes that are not saved. Only the current pool's entry affects the
    /// title and the return and export checks.
    /// </summary>
    private HashSet<long> _unsavedCardPools = new HashSet<long>();
    /// <summary>
    /// At most one clone per pool id, because setCurrentCardPool adds a clone only when none exists
    /// yet. getCurrentCardPoolInfo reads only from here, so it gives null for a pool that was never
    /// made current.
    /// </summary>
    private List<CardPoolInfo> _cardPoolInfoClones = new List<CardPoolInfo>();
    /// <summary>
    /// Objects being edited; the top entry is the one on screen. The same object can be pushed more
    /// than once, and closeCurrentEditor relies on that when it decides whether to drop a page.
    /// </summary>
    private Stack<UI.CardPoolDisplayObject> _displayObjectStack = new Stack<UI.CardPoolDisplayObject>();
    /// <summary>
    /// Cached editor pages; each holds a clone of its define, so edits in a sub-editor stay in the
    /// clone and do not reach the pool's define directly.
    /// </summary>
    private List<UI.CardPoolDisplayPage> _displayPagePool = new List<UI.CardPoolDisplayPage>();
    
    /// <summary>
    /// Language keys used when writing the pool name and the pool image path; display(false) resets
    /// both to "SOURCE".
    /// </summary>
    private string _curCardPoolNameLang;
    private string _curCardPoolImageLang;
    #endregion

    #region Accessors

    public string nodeClipboard { get; set; }

    /// <summary>
    /// Reads the current id kept by game.editor; clearCurrentCardPool sets it to -1, and
    /// onClickReturnButton uses that value to tell the list view from the edit panel.
    /// </summary>
    private long curCardPoolId
    {
      get { return game.editor.currentCardPoolId; }
    }
    /// <summary>
    /// Filled by updateAllEvents. eventTriggerTimes and eventTriggerTimeEditorNames share indexes,
    /// and those are also the indexes of the create-event-rule dialog. eventReferences and
    /// eventEditorNames carry the ANY entry at index 0, so they are one longer than the event list.
    /// </summary>
    public EventTriggerTime[] eventTriggerTimes { get; private set; }
    public EventReference[] eventReferences { get; private set; }
    public string[] eventTriggerTimeEditorNames { get; private set; }
    public string[] eventEditorNames { get; private set; }
    #endregion

    #region API
    /// <summary>
    /// Shows either the pool list (switchToView true) or the edit panel for one pool. For the
    /// panel, cardPoolIndex selects from _cardPoolIdList when it is in range; otherwise the current
    /// pool is reopened. Example: with ids [10, 11, 12], display(false, 2) opens pool 12, while
    /// display(false) reopens curCardPoolId, as done after the last editor closes and after a
    /// paste. Being async void, callers cannot await it. A load error shows a dialog and leaves the
    /// screen unchanged.
    /// </summary>
    public async void display(bool switchToView = true, int cardPoolIndex = -1, bool reloadCardPool = true)
    {
      if (switchToView)
      {
        // The list is rebuilt and all unsaved flags are cleared before the list is shown.
        loadCardPoolInfos();
        gameObject.SetActive(true);
        clearAllCardPoolsUnsaved();
        _firstOpenedCardPoolId = -1;
        await displayView();
      }
      else
      {
        long poolId = curCardPoolId;
        if (cardPoolIndex >= 0 && cardPoolIndex < _cardPoolIdList.Count)
        {
          poolId = _cardPoolIdList[cardPoolIndex]; 
        }
        // 读取卡池
        try
        {
          startWaiting();
          // A pool without a path is loaded by reference; a pool with a path is loaded from disk
          // only if it is not already loaded.
          if (reloadCardPool)
          {
            var cardPoolRef = getLocalCardPoolRef(poolId);
            game.card.getCardPoolInfo(cardPoolRef);
            string cardPoolPath = game.card.getCardPoolPath(cardPoolRef);
            if (string.IsNullOrEmpty(cardPoolPath))
            {
              await readCardPoolByIdAsync(cardPoolRef);
            }
            else
            {
              await readCardPoolByPathAsync(cardPoolPath);
            }
          }
        }
        catch (Exception ex)
        {
          // Returning here skips the switch of the current pool, so the previous screen state
          // stays as it was.
          game.card.showCardPoolLoadErrorDialog();
          Debug.LogError(ex);
          return;
        }
        finally
        {
          endWaiting();
        }

        // Both language keys go back to "SOURCE", and the name field's language selector goes back
        // to its first entry.
        _curCardPoolImageLang = "SOURCE";
        _curCardPoolNameLang = "SOURCE";
        _ui.setCardPoolNameLanguage(0);

        // 加载卡池后，切换当前编辑卡池
        CardPoolInfo poolInfo = getCardPoolInfo(poolId);
        // getCardPoolInfo prefers an existing clone, so reopening a pool in the same session keeps
        // name, image and dependency edits that are not saved yet.
        await setCurrentCardPool(poolInfo);
        // Only the first pool opened after the list was shown is recorded; pools reached later
        // through nested editors do not replace it.
        if (_firstOpenedCardPoolId < 0)
        {
          _firstOpenedCardPoolId = poolId;
        }
        // 更新卡池图像选择按钮
        await updateCardPoolImageButton();

        // 更新事件列表
        updateAllEvents();
        _ui.initEventNames(eventTriggerTimeEditorNames);
        // Menu order is the built-in rule types in _gameRuleLogicTypes order, then the event rule
        // entry. onClickAddRuleItemCallback treats index _gameRuleLogicTypes.Length as that last
        // entry.
        var allRuleNames = _gameRuleLogicTypes.Select(t => game.editor.getRuleLogicTypeEditorName(t)).Append(game.lang._(RULE_NAME_EVENT_LOGIC)).ToArray();
        _ui.initRuleNames(allRuleNames);
        updateUIRuleList();
        updateUIDependencyList();

        // 显示页面
        gameObject.SetActive(true);
        _ui.setCardPoolListActive(false);
        _ui.setEditCardPoolPanelActive(true);
        updatePasteButton();

        // 跨卡池编辑需要考虑显示依赖
        await _cardPoolViewPanelCtrl.display(new[] { poolId }, null, null, c => true);
      }
    }

    /// <summary>
    /// Each open method wraps its define in a display object and goes through openEditorByObject,
    /// so all four share the same stack and page cache.
    /// </summary>
    public async Task openCardEditor(CardDefine cardDefine)
    {
      await openEditorByObject(new CardPoolDisplayObject(cardDefine));
    }
    public async Task openActionEditor(GeneratedActionDefine actionDefine)
    {
      await openEditorByObject(new CardPoolDisplayObject(actionDefine));
    }
    public async Task openBuffEditor(GeneratedBuffDefine buffDefine)
    {
      await openEditorByObject(new CardPoolDisplayObject(buffDefine));
    }
    public async Task openRuleEditor(GeneratedRuleLogic ruleLogic)
    {
      await openEditorByObject(new CardPoolDisplayObject(ruleLogic));
    }

    /// <summary>
    /// Prompts only when needToSaveCurrentCardPoolOnEditorClose says so. forceSave drops the cancel
    /// option, so the editor closes whichever answer is chosen.
    /// </summary>
    public async Task closeEditor(bool forceSave = false)
    {
      if (needToSaveCurrentCardPoolOnEditorClose())
      {
        showSaveCurrentCardPoolDialog(forceSave);
      }
      else
      {
        await closeCurrentEditor();
      }
    }
    /// <summary>
    /// Peeks without popping; getDisplayPage may build and cache a new page when none matches the
    /// top object.
    /// </summary>
    public UI.CardPoolDisplayPage getCurrentDisplayPage()
    {
      if (_displayObjectStack.Count == 0)
      {
        return null;
      }
      return getDisplayPage(_displayObjectStack.Peek());
    }
    /// <summary>
    /// Example: with title "X" and unsaved true, the template gives "· X* ·"; with unsaved false
    /// the mark slot is empty, which gives "· X ·".
    /// </summary>
    public string getTitleText(bool unsaved, string title)
    {
      return game.lang._(EDITOR_TITLE_TEMPLATE, title, unsaved ? game.lang._(EDITOR_UNSAVED_MARK) : string.Empty);
    }
    
    /// <summary>
    /// A null reference, or one that no longer resolves in the environment, creates a new card in
    /// the current pool; setPropAction is applied to it before it opens. A reference to the card
    /// already on top of the stack, in the current pool, does nothing.
    /// </summary>
    public async Task openReferedCard(DefineReference defRef, Action<CardDefine> setPropAction)
    {
      long curPoolId = curCardPoolId;
      if (defRef == null)
      {
        // null会创建新定义
        await createNewCardAndOpen(setPropAction);
      }
      else
      {
        var cardPoolRef = getEnvCardPoolRef(defRef.cardPoolId);
        var cardDefine = game.card.getCardDefine(cardPoolRef, defRef.defineId);
        if (cardDefine == null)
        {
          await createNewCardAndOpen(setPropAction);
          return;
        }
        // Becomes -1 when nothing is open or the top object is not a card, so the next comparison
        // fails.
        int curViewedCardDefId = getCurrentDisplayPage()?.displayObj?.cardDefine?.id ?? -1;
        if (defRef.cardPoolId == curPoolId && defRef.defineId == curViewedCardDefId)
        {
          return;
        }
        await openCardEditor(cardDefine);
      }
    }
    public void removeDisplayPageOfObject(object obj)
    {
      // Drops every cached page whose display object matches obj, so a later open builds a fresh
      // clone.
      _displayPagePool.RemoveAll(p => p.displayObj.compareObj(obj));
    }

    public void copyCard(DefineReference defineRef)
    {
      _copyingCard = defineRef;
      updatePasteButton();
    }
    /// <summary>
    /// Rebuilds the event arrays from the current environment's event defines; call it again after
    /// the environment changes.
    /// </summary>
    public void updateAllEvents()
    {
      var env = getCardPoolEnv();
      var events = game.card.getAllEventDefines(false, env);
      eventTriggerTimes = EventDefineHelper.getEventTriggerTimes(events);

      // EventReference.ANY is placed at index 0 ahead of the real events; eventEditorNames gets
      // the matching name at index 0.
      eventReferences =
        events.Select(d => d.getReference())
        .Prepend(EventReference.ANY).ToArray();
      eventTriggerTimeEditorNames = eventTriggerTimes.Select(t => game.eventManager.translateEventTriggerTimeNameForEditor(t)).ToArray();
      eventEditorNames = events.Select(d => game.eventManager.translateEventDefineNameForEditor(d)).Prepend(game.eventManager.getAnyEventDefineNameForEditor()).ToArray();
    }

    /// <summary>
    /// Each change to the unsaved set refreshes the title, which reflects only the current pool.
    /// </summary>
    public void markCardPoolUnsaved(long cardPoolId)
    {
      _unsavedCardPools.Add(cardPoolId);
      updateTitleText();
    }
    public void clearCardPoolUnsaved(long cardPoolId)
    {
      _unsavedCardPools.Remove(cardPoolId);
      updateTitleText();
    }
    public void clearAllCardPoolsUnsaved()
    {
      _unsavedCardPools.Clear();
      updateTitleText();
    }
    public bool isCardPoolUnsaved(long cardPoolId)
    {
      return _unsavedCardPools.Contains(cardPoolId);
    }
    public bool isCurrentCardPoolUnsaved()
    {
      return isCardPoolUnsaved(curCardPoolId);
    }
    private void updateTitleText()
    {
      _ui.setTitleText(getTitleText(isCurrentCardPoolUnsaved(), game.lang._(EDITOR_TITLE)));
    }
    #endregion
    #region Unity
    /// <summary>
    /// Every UI and list-view handler is subscribed here, so _ui must resolve before display or any
    /// callback runs. The language list passed to the UI is getLanguagesWithSource in the same
    /// order that onCardPoolNameInputFieldLanguageChanged indexes.
    /// </summary>
    protected void Awake()
    {
      if (_ui == null)
      {
        _ui = GetComponentInChildren<UI.EditorPanel>();
      }

      _ui.initLanguages(game.lang.getLanguagesWithSource().Select(lang => game.lang.getLanguageShortCode(lang)).ToArray());

      _ui.onClickReturnButton += onClickReturnButton;
      _ui.onClickAddCardPoolButton += onClickAddCardPoolButton;
      _ui.onClickCardPoolListItem += onClickCardPoolListItem;
      _ui.onClickCardPoolListItemDeleteButton += onClickDeleteCardPoolButton;
      _ui.onClickImportCardPoolButton += onClickImportCardPoolButton;
      _ui.onClickSaveCardPoolButton += onClickSaveCardPoolButton;
      _ui.onClickReturnToCardPoolViewButton += onClickReturnToCardPoolViewButton;
      _ui.onClickDeleteCurCardPoolButton += onClickDeleteCurCardPoolButton;
      _ui.onClickEditCardPoolImageButton += onClickEditCardPoolImageButtonCallback;
      _ui.onCardPoolNameInputFieldValueChanged += onCardPoolNameInputFieldValueChanged;
      _ui.onCardPoolNameInputFieldLanguageChanged += onCardPoolNameInputFieldLanguageChanged;
      _ui.onClickNewCardButton += onClickNewCardButton;
      _ui.onClickPasteCardButton += onClickPasteCardButton;
      _ui.onClickExportCardPoolButton += onClickExportCardPoolButton;
      _ui.onClickAddRuleItem += onClickAddRuleItemCallback;
      _ui.onClickRuleItem += onClickRuleItemCallback;
      _ui.onClickRemoveRuleItem += onClickRemoveRuleItemCallback;
      _ui.onConfrimCreateEventRule += onConfirmCreateEventRuleCallback;
      _ui.onClickAddCardPoolDepButton += onClickAddCardPoolDepButtonCallback;
      _ui.onClickRemoveCardPoolDepButton += onClickRemoveCardPoolDepButtonCallback;
      _ui.onClickUpdateCardPoolDepsButton += onClickUpdateCardPoolDepsButtonCallback;

      _cardPoolViewPanelCtrl.onClickCard += onClickCard;
      // Hovering a card in the list view adds a popup for that list item, and leaving removes it.
      _cardPoolViewPanelCtrl.onCardHoverEnter += (UI.EditorCardListItem item, CardDefine def) => { scene.addLocalCardPopup(item.card, def); };
      _cardPoolViewPanelCtrl.onCardHoverExit += (UI.EditorCardListItem item, CardDefine def) => { scene.removeCardPopup(item.card); };
      _cardPoolViewPanelCtrl.onUpdateCardListItem += onUpdateCardListItem;
    }
    /// <summary>
    /// Three paths: unsaved changes lead to the save dialog; no current pool (the list is showing)
    /// hides the panel and shows the menu; otherwise the panel returns to the list.
    /// </summary>
    private async void onClickReturnButton()
    {
      if (isCurrentCardPoolUnsaved())
      {
        askSaveAndReturn();
      }
      else if (curCardPoolId < 0)
      {
        _ui.gameObject.SetActive(false);
        scene.menu.display();
      }
      else
      {
        await returnToView();
      }
    }
    private void onClickCardPoolListItem(int index)
    {
      display(false, index, true);
    }

    /// <summary>
    /// Innate pools are refused. On confirmation all unsaved flags are cleared, the pool is
    /// removed, and the id at the same index is removed from the list, so index must still match
    /// _cardPoolIdList when the callback runs.
    /// </summary>
    private void onClickDeleteCardPoolButton(int index)
    {
      long deletePoolId = _cardPoolIdList[index];
      if (game.card.isInnateCardPool(deletePoolId))
      {
        game.ui.dialog.ShowConfirm(game.i18n._("非法操作"), game.i18n._("你不能删除标准卡池"), null);
      }
      else
      {
        game.ui.dialog.ShowQuestion(game.i18n._("警告"), game.i18n._("你是否要删除这个卡池？"), async() =>
        {
          clearAllCardPoolsUnsaved();
          var poolRef = getLocalCardPoolRef(deletePoolId);
          game.card.removeCardPool(poolRef);
          _cardPoolIdList.RemoveAt(index);
          await updateCardPoolListUI();
        });
      }
    }
    /// <summary>
    /// Card counts are hidden for every item in the editor's card list.
    /// </summary>
    private void onUpdateCardListItem(int index, UI.EditorCardListItem item)
    {
      item.hideCount();
    }


    /// <summary>
    /// The new pool is made current first, so curCardPoolId is its id when it is marked unsaved and
    /// appended; display then opens it through its list index.
    /// </summary>
    private async void onClickAddCardPoolButton()
    {
      game.card.createCardPool(out var cardPoolInfo, out var pool);
      await setCurrentCardPool(cardPoolInfo);
      markCardPoolUnsaved(curCardPoolId);
      _cardPoolIdList.Add(curCardPoolId);
      display(false, _cardPoolIdList.IndexOf(curCardPoolId), true);
    }
    private async void onClickCard(CardDefine cardDefine)
    {
      await openCardEditor(cardDefine);
    }
    private async void onClickNewCardButton()
    {
      createCard(out CardDefine newCardDefine, out UI.CardSkinData skin);
      await openCardEditor(newCardDefine);
    }

    /// <summary>
    /// Does nothing unless a copied card still resolves in its local pool. The paste runs as a
    /// coroutine because it waits on one dialog per copied buff.
    /// </summary>
    private void onClickPasteCardButton()
    {
      if (_copyingCard == null)
      {
        return;
      }
      var cardPoolRef = getLocalCardPoolRef(_copyingCard.cardPoolId);
      var originCardDefine = game.card.getCardDefine(cardPoolRef, _copyingCard.defineId);
      if (originCardDefine == null)
      {
        return;
      }
      StartCoroutine(pasteCardCoroutine(originCardDefine));
    }

    /// <summary>
    /// Pastes the card into the current pool and then offers to copy each buff it references. The
    /// buff list grows while the loop walks it, so buffs referenced by buffs are visited too, and
    /// the Contains check keeps each reference once. Example: the card uses A and A uses B; copying
    /// A but not B makes the pasted card point to the copy of A, and that copy still points to B.
    /// References that do not resolve are skipped and keep pointing to the source.
    /// </summary>
    private IEnumerator pasteCardCoroutine(CardDefine originCardDefine)
    {
      markCardPoolUnsaved(curCardPoolId);
      // The default node definer is set before pasteCardDefine, which builds the card's action
      // graphs.
      ActionGraph.defaultNodeDefiner = game.card.getLocalNodeDefiner();
      var newCardDefine = game.card.pasteCardDefine(curCardPoolId, originCardDefine);
      var newBuffReferences = new List<BuffReference>(originCardDefine.collectBuffReferences());
      if (newBuffReferences.Count > 0)
      {
        var pasteBuffDefines = new List<BuffDefine>();
        for (int i = 0; i < newBuffReferences.Count; i++)
        {
          var buffRef = newBuffReferences[i];
          if (game.card.tryGetBuffDefine(game.card.getLocalCardPoolReference(buffRef.cardPoolId), buffRef.defineId, out var buffDefine))
          {
            pasteBuffDefines.Add(buffDefine);
            var nestedBuffRefs = buffDefine.collectBuffReferences();
            foreach (var nestedBuffRef in nestedBuffRefs)
            {
              if (!newBuffReferences.Contains(nestedBuffRef))
              {
                newBuffReferences.Add(nestedBuffRef);
              }
            }
          }
        }

        List<BuffDefine> newBuffDefines = new List<BuffDefine>();
        Dictionary<BuffReference, BuffReference> replacedBuffRefDict = new Dictionary<BuffReference, BuffReference>();
        if (pasteBuffDefines.Count > 0)
        {
          foreach (var buff in pasteBuffDefines)
          {
            // Null until one of the two dialog buttons is pressed; the WaitUntil below holds the
            // coroutine until then.
            bool? isNewBuff = null;
            game.ui.dialog.ShowQuestion(string.Empty, string.Format(game.i18n._("你复制的卡牌“{0}”中包含了增益“{1}”，是否也复制该增益？否则将保留对原增益的引用。"), game.card.getCardName(originCardDefine), game.card.getBuffName(buff)), () =>
              {
                isNewBuff = true;
              }, () =>
              {
                isNewBuff = false;
              });
            yield return new WaitUntil(() => isNewBuff.HasValue);
            if (isNewBuff.Value)
            {
              var newBuff = game.card.pasteBuffDefine(curCardPoolId, buff);
              newBuffDefines.Add(newBuff);
              replacedBuffRefDict[buff.getDefineRef()] = newBuff.getDefineRef();
            }
          }
        }
        // Rewrites old-to-new buff references in the pasted card and in every copied buff, so
        // copies refer to each other instead of to the originals.
        foreach (var entry in replacedBuffRefDict)
        {
          newCardDefine.ReplaceBuffReference(entry.Key, entry.Value);
          foreach (var newBuffDefine in newBuffDefines)
          {
            newBuffDefine.ReplaceBuffReference(entry.Key, entry.Value);
          }
        }
      }
      // Reloads the current pool's edit panel so the pasted card and buffs show up.
      display(false, -1, true);
    }
    private void onClickSaveCardPoolButton()
    {
      trySaveCardPool();
    }

    /// <summary>
    /// Export requires the current pool to be saved. A null export path shows no message, and an
    /// exception shows its message in an error dialog.
    /// </summary>
    private async void onClickExportCardPoolButton()
    {
      if (isCurrentCardPoolUnsaved())
      {
        game.ui.dialog.ShowConfirm(game.i18n._("提示"), game.i18n._(EXPORT_BEFORE_SAVE), null);
      }
      else
      {
        try
        {
          startWaiting();
          string exportPath = await game.card.exportCardPool(getCurrentCardPoolInfo());
          if (exportPath != null)
          {
            game.ui.dialog.ShowConfirm(game.i18n._("提示"), game.i18n._(EXPORT_SUCCESS, exportPath), null);
          }
        }
        catch (Exception ex)
        {
          Debug.LogException(ex);
          game.ui.dialog.ShowConfirm(game.i18n._("错误"), ex.Message, null);
        }
        finally
        {
          endWaiting();
        }
      }
    }
    /// <summary>
    /// The list is refreshed only when the import reports success; a false result shows nothing.
    /// </summary>
    private async void onClickImportCardPoolButton()
    {
      try
      {
        startWaiting();
        if (await game.card.importCardPool())
        {
          game.ui.dialog.ShowConfirm(game.i18n._("提示"), game.i18n._(IMPORT_SUCCESS), null);
          loadCardPoolInfos();
          await updateCardPoolListUI();
        }
      }
      catch (Exception ex)
      {
        Debug.LogException(ex);
        game.ui.dialog.ShowConfirm(game.i18n._("错误"), ex.Message, null);
      }
      finally
      {
        endWaiting();
      }
    }


    private async void onClickReturnToCardPoolViewButton()
    {
      await returnToView();
    }

    /// <summary>
    /// Same rules as deleting from the list, but the index comes from IndexOf of the current id.
    /// The view returns to the list once the list UI is rebuilt.
    /// </summary>
    private void onClickDeleteCurCardPoolButton()
    {
      if (game.card.isInnateCardPool(curCardPoolId))
      {
        game.ui.dialog.ShowConfirm(game.i18n._("非法操作"), game.i18n._("你不能删除标准卡池"), null);
      }
      else
      {
        game.ui.dialog.ShowQuestion(game.i18n._("警告"), game.langManager.getString("你是否要删除这个卡池？"), async () =>
        {
          clearAllCardPoolsUnsaved();
          var deletePoolId = curCardPoolId;
          var poolRef = getCurrentCardPoolRef();
          game.card.removeCardPool(poolRef);
          int indexToDelete = _cardPoolIdList.IndexOf(deletePoolId);
          _cardPoolIdList.RemoveAt(indexToDelete);
          await updateCardPoolListUI();
          await returnToView();
        });
      }
    }
    /// <summary>
    /// A null sprite means no image was picked and nothing changes. Otherwise the resource path is
    /// stored under the current image language in the clone.
    /// </summary>
    private async void onClickEditCardPoolImageButtonCallback()
    {
      var selectedSprite = await game.card.selectExternalImage(512, 512);
      if(selectedSprite!=null)
      {
        markCardPoolUnsaved(curCardPoolId);
        var cardPoolInfo = getCurrentCardPoolInfo();
        game.card.setCardPoolImagePath(cardPoolInfo, _curCardPoolImageLang, game.card.getResourcePath(selectedSprite));
        await updateCardPoolImageButton();
      }
    }
    /// <summary>
    /// Every keystroke marks the pool unsaved and writes the name under the current name language
    /// of the clone.
    /// </summary>
    private async void onCardPoolNameInputFieldValueChanged(string value)
    {
      markCardPoolUnsaved(curCardPoolId);
      var cardPoolInfo = getCurrentCardPoolInfo();
      game.card.setCardPoolName(cardPoolInfo, _curCardPoolNameLang, value);
      await updateCardPoolImageButton();
    }
    /// <summary>
    /// index refers to getLanguagesWithSource, the same list given to initLanguages in Awake. Only
    /// the name language changes here; the image language keeps the value display set.
    /// </summary>
    private async void onCardPoolNameInputFieldLanguageChanged(int index)
    {
      _curCardPoolNameLang = game.lang.getLanguagesWithSource()[index];
      await updateCardPoolImageButton();
    }
    /// <summary>
    /// Indexes below _gameRuleLogicTypes.Length add a built-in rule and open it; the next index,
    /// the event rule entry, opens the trigger-time dialog, which finishes in
    /// onConfirmCreateEventRuleCallback.
    /// </summary>
    private void onClickAddRuleItemCallback(int index)
    {
      if (index < _gameRuleLogicTypes.Length)
      {
        markCardPoolUnsaved(curCardPoolId);
        var ruleType = _gameRuleLogicTypes[index];
        var newLogic = game.card.createRuleGameLogic(curCardPoolId, ruleType);
        newLogic.name = game.editor.getRuleLogicTypeEditorName(ruleType);
        game.card.addRuleLogic(curCardPoolId, newLogic);
        // The returned task is discarded, so this handler does not wait for the rule editor to
        // open.
        _ = openRuleEditor(newLogic);
      }
      else
      {
        _ui.openCreateEventRuleDialog();
      }
    }
    /// <summary>
    /// index follows the order of getRuleLogics, the same order updateUIRuleList uses to build the
    /// names.
    /// </summary>
    private void onClickRuleItemCallback(int index)
    {
      var ruleLogics = getRuleLogics();
      var ruleLogic = ruleLogics[index];
      _ = openRuleEditor(ruleLogic);
    }
    /// <summary>
    /// The rule is captured before the dialog opens; it is removed only on confirmation, and the
    /// list is then rebuilt.
    /// </summary>
    private void onClickRemoveRuleItemCallback(int index)
    {
      var ruleLogics = getRuleLogics();
      var logic = ruleLogics[index];
      string ruleName = logic.name;
      string title = game.lang._("警告");
      string desc = game.lang._(EDITOR_WARNING_DELETE_RULE, ruleName);
      game.ui.dialog.ShowQuestion(title, desc, () =>
      {
        markCardPoolUnsaved(curCardPoolId);
        game.card.removeRuleLogic(logic);
        updateUIRuleList();
      }, null);
    }
    /// <summary>
    /// index refers to eventTriggerTimes; the rule's name is the translated trigger time.
    /// </summary>
    private void onConfirmCreateEventRuleCallback(int index)
    {
      markCardPoolUnsaved(curCardPoolId);
      var timeType = eventTriggerTimes[index];
      var newLogic = game.card.createRuleEventLogic(curCardPoolId, timeType);
      newLogic.name = game.eventManager.translateEventTriggerTimeNameForEditor(timeType);
      game.card.addRuleLogic(curCardPoolId, newLogic);
      _ui.hideCreateEventRuleDialog();
      _ = openRuleEditor(newLogic);
    }

    /// <summary>
    /// Candidates are all local pools except the current one and those it already depends on.
    /// Confirming in the panel calls CardPoolSelectSourceDependency.Confirm, which adds the
    /// selection.
    /// </summary>
    private async void onClickAddCardPoolDepButtonCallback()
    {
      List<CardPoolReference> cardPools = new List<CardPoolReference>();
      var localPools = game.card.getLocalCardPoolInfos();
      var depRefs = getCurrentCardPoolInfo().dependencyRefs;
      foreach (var info in localPools)
      {
        if (info.cardPoolId == curCardPoolId)
        {
          continue;
        }
        // 如果已经添加了该依赖，不显示在list
        if (depRefs != null && depRefs.Any(d => CardPoolReferenceHelper.CompareCardPool(d, info)))
        {
          continue;
        }
        cardPools.Add(CardPoolReferenceHelper.ToReference(info));
      }
      var selectSource = new CardPoolSelectSourceDependency(this, cardPools);
      selectSource.title = game.lang._(EDITOR_TITLE_SELECT_CARD_POOL_DEPENDENCY);
      await scene.displayCardPoolMultiSelectPanel(selectSource);
    }
    /// <summary>
    /// The dependency array is replaced by a new one without the entry rather than edited in place.
    /// The displayed name uses the exact reference first and falls back to the local pool with the
    /// same id.
    /// </summary>
    private void onClickRemoveCardPoolDepButtonCallback(int index)
    {
      var poolInfo = getCurrentCardPoolInfo();
      var depRefs = poolInfo.dependencyRefs;
      if (depRefs == null)
      {
        return;
      }
      var depRef = depRefs[index];
      var depPoolInfo = game.card.getCardPoolInfo(depRef) ?? getLocalCardPoolInfo(depRef.cardPoolId);
      string name = game.card.getCardPoolName(depPoolInfo);
      string title = game.lang._("警告");
      string poolStr = game.lang._("{0}（版本{1}）", name, depRef.version);
      string desc = game.lang._(EDITOR_WARNING_DELETE_DEPENDENCY, poolStr);
      game.ui.dialog.ShowQuestion(title, desc, () =>
      {
        markCardPoolUnsaved(curCardPoolId);
        var newDepRef = new List<CardPoolReference>();
        newDepRef.AddRange(depRefs);
        newDepRef.RemoveAt(index);
        poolInfo.dependencyRefs = newDepRef.ToArray();
        updateUIDependencyList();
      }, null);
    }
    /// <summary>
    /// Marks the pool unsaved only when at least one dependency has a newer local version.
    /// </summary>
    private void onClickUpdateCardPoolDepsButtonCallback()
    {
      var updateable = getUpdateableDependencies();
      if (updateable.Length > 0)
      {
        markCardPoolUnsaved(curCardPoolId);
        updateDependencies(updateable);
        updateUIDependencyList();
      }
    }

    private void updateUIRuleList()
    {
      var ruleLogics = getRuleLogics();
      string[] logicNames = new string[ruleLogics.Length];
      for (int i = 0; i < logicNames.Length; i++)
      {
        var logic = ruleLogics[i];
        logicNames[i] = logic.name;
      }
      _ui.updateRules(logicNames);
    }
    /// <summary>
    /// Checks the existing and the selected dependencies together; on a cycle it shows the dialog
    /// and returns false, with the dependencies unchanged. Otherwise the selection is appended
    /// after the existing entries and true is returned.
    /// </summary>
    private bool setCardPoolDependencies(IEnumerable<ICardPoolReference> selected)
    {
      if (checkDependencyCycle(selected, out var cyclePools))
      {
        showDependencyCycleDialog(cyclePools);
        return false;
      }
      markCardPoolUnsaved(curCardPoolId);
      var poolInfo = getCurrentCardPoolInfo();
      List<CardPoolReference> newDepRef = new List<CardPoolReference>();
      var oldDepRef = poolInfo.dependencyRefs;
      if (oldDepRef != null)
      {
        newDepRef.AddRange(oldDepRef);
      }
      newDepRef.AddRange(selected.Select(s => CardPoolReferenceHelper.ToReference(s)));
      poolInfo.dependencyRefs = newDepRef.ToArray();
      updateUIDependencyList();
      return true;
    }
    /// <summary>
    /// A dependency can be updated when a pool with its id is found (clone first, then local) and
    /// that pool's editTime differs from the dependency's version. Example: version 100 with
    /// editTime 120 qualifies; equal values or a missing pool do not.
    /// </summary>
    private ICardPoolReference[] getUpdateableDependencies()
    {
      var poolInfo = getCurrentCardPoolInfo();
      if (poolInfo == null)
      {
        return Array.Empty<ICardPoolReference>();
      }
      var deps = poolInfo.dependencyRefs;
      if (deps == null)
      {
        return Array.Empty<ICardPoolReference>();
      }
      return deps.Where(depRef =>
        {
          var localPoolInfo = getCardPoolInfo(depRef.cardPoolId);
          if (localPoolInfo == null)
          {
            return false;
          }
          if (localPoolInfo.editTime == depRef.version)
          {
            return false;
          }
          return true;
        }).ToArray();
    }
    /// <summary>
    /// Keeps order and length: entries matching any of depRefs are replaced by a reference to the
    /// pool's current info, which carries its present version, and all other entries stay as they
    /// were.
    /// </summary>
    private void updateDependencies(ICardPoolReference[] depRefs)
    {
      var currentPoolInfo = getCurrentCardPoolInfo();
      var deps = currentPoolInfo.dependencyRefs;
      int count = deps?.Length ?? 0;
      var newDepRefs = new CardPoolReference[count];
      for (int i = 0; i < count; i++)
      {
        var oldDep = deps[i];
        var newDep = oldDep;
        if (depRefs.Any(d => CardPoolReferenceHelper.CompareCardPool(d, oldDep)))
        {
          newDep = CardPoolReferenceHelper.ToReference(getCardPoolInfo(oldDep.cardPoolId));
        }
        newDepRefs[i] = newDep;
      }
      currentPoolInfo.dependencyRefs = newDepRefs;
    }
    /// <summary>
    /// An entry that resolves by exact reference shows its name. Any other entry is flagged
    /// unknown; it still shows a name when a local pool with that id exists, otherwise it shows an
    /// unknown-pool label. The auto-update button is enabled only when some dependency can be
    /// updated.
    /// </summary>
    private void updateUIDependencyList()
    {
      var depRefs = getCurrentCardPoolInfo().dependencyRefs;
      int count = depRefs?.Length ?? 0;
      string[] dependencyNames = new string[count];
      bool[] unknowns = new bool[count];
      for (int i = 0; i < dependencyNames.Length; i++)
      {
        var depRef = depRefs[i];
        var depInfo = game.card.getCardPoolInfo(depRef);
        if (depInfo != null)
        {
          string poolName = game.card.getCardPoolName(depInfo);
          dependencyNames[i] = game.lang._("·{0}（版本{1}）",poolName, depRef.version);
        }
        else
        {
          var localPoolInfo = depRef != null ? game.card.getLocalCardPoolInfo(depRef.cardPoolId) : null;
          if(localPoolInfo!=null)
          {
            string poolName = game.card.getCardPoolName(localPoolInfo);
            dependencyNames[i] = game.lang._("·{0}（版本{1}）", poolName, depRef.version);
          }
          else
          {
            dependencyNames[i] = game.lang._("未知卡池");
          }
          unknowns[i] = true;
        }
      }
      _ui.updateCardPoolDependencies(dependencyNames, unknowns);
      _ui.setAutoUpdateDepButtonInteractable(getUpdateableDependencies().Length > 0);
    }
    /// <summary>
    /// For each direct dependency, existing or being added, the transitive dependencies are
    /// collected, and the dependency counts as part of a cycle when they contain the current pool's
    /// id. Example: P depends on Q and Q depends on P, so Q is returned. A null addingDeps checks
    /// only the existing entries, as trySaveCardPool does.
    /// </summary>
    private bool checkDependencyCycle(IEnumerable<ICardPoolReference> addingDeps, out ICardPoolReference[] cycleDeps)
    {
      var curPoolInfo = getCurrentCardPoolInfo();
      List<ICardPoolReference> allDeps = new List<ICardPoolReference>();
      var curDeps = curPoolInfo.dependencyRefs;
      if (curDeps != null)
      {
        allDeps.AddRange(curDeps);
      }
      if (addingDeps != null)
      {
        allDeps.AddRange(addingDeps);
      }
      var pools = new List<ICardPoolReference>();
      foreach (var dep in allDeps)
      {
        var allSubDeps = Game.CardPoolHelper.GetCardPoolDependencies(dep.CardPoolID, game.card);
        if (allSubDeps.Contains(curPoolInfo.cardPoolId))
        {
          pools.Add(dep);
        }
      }

      cycleDeps = pools.ToArray();
      return pools.Count > 0;
    }
    /// <summary>
    /// Shows at most five names; with seven cycle pools the first five are joined by commas and an
    /// ellipsis is appended.
    /// </summary>
    private void showDependencyCycleDialog(ICardPoolReference[] cyclePools)
    {
      string title = game.lang._("错误");
      var depNames = cyclePools.Select(r => game.card.getCardPoolName(game.card.getCardPoolInfo(r)) ?? game.lang._("未知卡池"));
      bool isTooLong = depNames.Count() > 5;
      var cutNames = depNames.Take(5);
      var cutString = string.Join(',', cutNames.ToArray());
      cutString = isTooLong ? game.lang._("{0}...", cutString) : cutString;
      string desc = game.lang._(EDITOR_WARNING_CYCLE_DEPENDENCY, cutString);
      game.ui.dialog.ShowConfirm(title, desc, null);
    }
    /// <summary>
    /// With no localized string, the raw name key is checked; otherwise every translation, the
    /// source included, is checked. A null pool info counts as valid.
    /// </summary>
    private bool checkCardPoolNameInvalid()
    {
      var poolInfo = getCurrentCardPoolInfo();
      if(poolInfo==null)
      {
        return false;
      }
      var ls = poolInfo.getLocalizedString(poolInfo.cardPoolNameKey);
      if(ls==null)
      {
        return poolInfo.cardPoolNameKey != null && Path.GetInvalidFileNameChars().Intersect(poolInfo.cardPoolNameKey).Count()>0;
      }
      return ls.getAllTranslations(true).Any(poolName => poolName!=null && Path.GetInvalidFileNameChars().Intersect(poolName).Count()>0);
    }
    private void showCardPoolNameInvalidDialog()
    {
      string title = game.lang._("错误");
      string desc = game.lang._(EDITOR_WARNING_CARD_POOL_NAME_INVALID);
      game.ui.dialog.ShowConfirm(title, desc, null);
    }

    #region UI Helper Functions
    /// <summary>
    /// Pools sharing an id with one already listed are logged and left out, so the first pool with
    /// an id wins.
    /// </summary>
    private void loadCardPoolInfos()
    {
      _cardPoolIdList.Clear();
      foreach (var cardPoolInfo in game.card.getLocalCardPoolInfos())
      {
        long poolId = cardPoolInfo.cardPoolId;
        if (_cardPoolIdList.FindIndex(id => id == poolId) >= 0)
        {
          var poolRef = getLocalCardPoolRef(poolId);
          string existingPath = game.card.getCardPoolPath(poolRef);
          Debug.LogWarning($"无法加载卡池{cardPoolInfo}，因为{existingPath}拥有与其相同的Id{poolId}");
        }
        else
        {
          _cardPoolIdList.Add(poolId);
        }
      }
    }
    /// <summary>
    /// Loads from disk only when the pool is not already loaded.
    /// </summary>
    private async Task readCardPoolByPathAsync(string path)
    {
      var poolInfo = game.card.getCardPoolInfo(path);
      if (!game.card.tryGetCardPool(poolInfo, out _))
      {
        await game.card.loadLocalCardPool(path);
      }
    }
    private Task readCardPoolByIdAsync(ICardPoolReference cardPoolRef)
    {
      return game.card.getOrLoadCardPool(cardPoolRef, trySetCardPoolType: false);
    }
    /// <summary>
    /// Option 0 saves and returns only when the save succeeds, option 1 returns and discards the
    /// changes, and option 2 stays.
    /// </summary>
    private void askSaveAndReturn()
    {
      string[] options = new string[]
      {
        game.lang._("保存"),
        game.lang._("不保存"),
        game.lang._("取消")
      };

      game.ui.dialog.ShowOptions(game.langManager.getString("警告"), game.langManager.getString("你有未保存的改动，是否先保存卡池再离开编辑界面？"), options, async (i) =>
       {
         switch (i)
         {
           case 0:
             trySaveCardPool(async save =>
              {
                if (save)
                {
                  await returnToView();
                }
              });
             break;
           case 1:
             await returnToView();
             break;
           case 2:
             break;
         }
       });
    }
    /// <summary>
    /// Checks run in this order: there are unsaved changes, no dependency cycle, a valid name, then
    /// a confirmation when obsolete nodes exist. Each early return skips onEndAction, so a caller
    /// waiting on it, such as askSaveAndReturn, stays where it is.
    /// </summary>
    private async void trySaveCardPool(Action<bool> onEndAction = null)
    {
      if (!isCurrentCardPoolUnsaved())
      {
        return;
      }
      // 检查依赖是否有循环
      if(checkDependencyCycle(null, out var cyclePool))
      {
        showDependencyCycleDialog(cyclePool);
        return;
      }
      // 检查卡池名是否非法
      if(checkCardPoolNameInvalid())
      {
        showCardPoolNameInvalidDialog();
        return;
      }

      bool save = true;
      if (hasObsoleteNodes(curCardPoolId, out string obsoleteNodesDesc))
      {
        // The TaskCompletionSource turns the two dialog buttons into an awaitable yes or no
        // answer.
        var tcs = new TaskCompletionSource<bool>();
        game.ui.dialog.ShowQuestion(game.langManager.getString("警告"), obsoleteNodesDesc,
          () =>
          {
            tcs.SetResult(true);
          },
          () =>
          {
            tcs.SetResult(false);
          });
        save = await tcs.Task;
      }
      if (save)
      {
        try
        {
          startWaiting();
          save = await saveCardPool();
        }
        catch (Exception ex)
        {
          save = false;
          Debug.LogException(ex);
          game.ui.dialog.ShowConfirm(game.i18n._("错误"), ex.Message, null);
        }
        finally
        {
          endWaiting();
        }
      }
      // The callback gets true only when the pool was saved; a declined, failed or throwing save
      // reports false.
      onEndAction?.Invoke(save);
    }
    /// <summary>
    /// Saves the current clone. Only on success is the unsaved flag cleared and the environment
    /// reloaded from the saved info.
    /// </summary>
    private async Task<bool> saveCardPool()
    {
      var info = getCurrentCardPoolInfo();
      bool success = await game.card.saveCardPool(info);
      if (success)
      {
        clearCardPoolUnsaved(curCardPoolId);
        await game.editor.reloadCardPoolEnv(info);
      }
      return success;
    }
    /// <summary>
    /// Names the first four obsolete-node hints. Each hint is named by its first non-zero id,
    /// checked in the order card, buff, action, rule; a hint with all four ids zero adds no name.
    /// Example: six hints give four names followed by an ellipsis.
    /// </summary>
    private bool hasObsoleteNodes(long cardPoolId, out string desc)
    {
      var cardPoolRef = getEnvCardPoolRef(cardPoolId);
      if (!game.card.tryGetCardPool(cardPoolRef, out var cardPool))
      {
        desc = null;
        return false;
      }
      var obsoleteInfos = game.card.getObsoleteNodeHints(cardPool);
      if (obsoleteInfos.Length == 0)
      {
        desc = null;
        return false;
      }
      List<string> names = new List<string>();
      for (int i = 0; i < Math.Min(obsoleteInfos.Length, 4); i++)
      {
        var info = obsoleteInfos[i];
        if (info.cardId != 0)
        {
          string cardName = game.card.getCardName(cardPoolRef, info.cardId);
          names.Add(cardName ?? "未知卡牌");
        }
        else if (info.buffId != 0)
        {
          string buffName = null;
          if (game.card.tryGetBuffDefine(cardPoolRef, info.buffId, out _))
          {
            buffName = game.card.getBuffName(cardPoolRef, info.buffId);
          }
          names.Add(buffName ?? "未知增益");
        }
        else if (info.actionId != 0)
        {
          string actionName = game.card.getActionDefine(cardPoolRef, info.actionId)?.editorName ?? EDITOR_UNKNOWN_ACTION_NAME;
          names.Add(actionName);
        }
        else if (info.ruleId != 0)
        {
          string ruleName = game.card.getRuleLogic(cardPoolRef, info.ruleId)?.name ?? EDITOR_UNKNOWN_RULE_NAME;
          names.Add(ruleName);
        }

      }
      string nodeNameJoined = string.Join(",", names);
      if (obsoleteInfos.Length > 4)
      {
        nodeNameJoined = game.lang._("{0}...", nodeNameJoined);
      }
      desc = game.lang._(EDITOR_WARNING_OBSOLETE_NODES_TEMPLATE, nodeNameJoined);
      return true;
    }
    /// <summary>
    /// quitCardPool must run while the pool is still current, because it reads curCardPoolId.
    /// Flags, current pool and first-opened id are cleared only afterwards.
    /// </summary>
    private async Task returnToView()
    {
      await quitCardPool();
      clearAllCardPoolsUnsaved();
      clearCurrentCardPool();
      _firstOpenedCardPoolId = -1;
      await displayView();
    }
    /// <summary>
    /// A pool still being created is deleted, and the pool infos and id list are reloaded. An
    /// existing pool with unsaved changes is reloaded from its path so in-memory edits are dropped.
    /// In both cases its cached pages and info clone are removed.
    /// </summary>
    private async Task quitCardPool()
    {
      var cardPoolId = curCardPoolId;
      if (game.card.isCreatingCardPool(cardPoolId))
      {
        game.card.deleteCreatingCardPool();
        await game.card.loadAllCardPoolInfosAsync();
        loadCardPoolInfos();
      }
      else if (isCurrentCardPoolUnsaved())
      {
        var cardPoolRef = game.card.getLocalCardPoolReference(cardPoolId);
        string path = game.card.getCardPoolPath(cardPoolRef);
        await game.card.loadLocalCardPoolInfoAsync(path);
        await game.card.loadLocalCardPool(path);
      }
      _displayPagePool.RemoveAll(p => p.cardPoolId == cardPoolId);
      _cardPoolInfoClones.RemoveAll(c => c.cardPoolId == cardPoolId);
      clearCardPoolUnsaved(curCardPoolId);
    }
    /// <summary>
    /// The list's waiting state covers the rebuild, which awaits each pool image.
    /// </summary>
    private async Task displayView()
    {
      _ui.setCardPoolListActive(true);
      _ui.setEditCardPoolPanelActive(false);
      await _cardPoolViewPanelCtrl.hide();
      startCardPoolListWaiting();
      await updateCardPoolListUI();
      endCardPoolListWaiting();
    }
    /// <summary>
    /// Images load one after another, so the list shows only when every image has loaded; indexes
    /// match _cardPoolIdList.
    /// </summary>
    private async Task updateCardPoolListUI()
    {
      var viewData = new DeckListItemViewData[_cardPoolIdList.Count];
      for (int i = 0; i < viewData.Length; i++)
      {
        long poolId = _cardPoolIdList[i];
        var cardPoolInfo = getLocalCardPoolInfo(poolId);
        string poolName = game.card.getCardPoolName(cardPoolInfo);
        viewData[i] = new DeckListItemViewData
        {
          name = poolName,
          image = await game.card.loadCardPoolImage(cardPoolInfo),
          mode = DeckListItem.Mode.CanDelete
        };
      }
      _ui.updateCardPoolList(viewData);
    }
    /// <summary>
    /// The pool is marked unsaved before the card and its skin are added to it.
    /// </summary>
    private void createCard(out CardDefine newCardDefine, out UI.CardSkinData skin)
    {
      var cardPoolRef = getCurrentCardPoolRef();
      long cardPoolId = cardPoolRef.CardPoolID;
      markCardPoolUnsaved(cardPoolId);
      game.card.createCard(cardPoolRef, out newCardDefine, out skin);
      game.card.addCard(cardPoolId, newCardDefine);
      game.card.addCardSkin(cardPoolId, skin); // 这一步必须在createCard之后做
    }
    /// <summary>
    /// setPropAction runs before the editor opens, so the editor shows the properties it set.
    /// </summary>
    private async Task createNewCardAndOpen(Action<CardDefine> setPropAction)
    {
      createCard(out CardDefine newCardDefine, out UI.CardSkinData skin);
      setPropAction?.Invoke(newCardDefine);
      await openCardEditor(newCardDefine);
    }
    /// <summary>
    /// Returns the cached page matching infoData or builds one around a clone. The kind is chosen
    /// by the first non-null define, checked in the order card, buff, action, rule; cards and buffs
    /// also get cloned skins. If none is set, null is returned and nothing is cached.
    /// </summary>
    private UI.CardPoolDisplayPage getDisplayPage(UI.CardPoolDisplayObject infoData)
    {
      var result = _displayPagePool.FirstOrDefault(d => d.displayObj.compare(infoData));
      if (result == null)
      {
        if (infoData.cardDefine != null)
        {
          var newCardDefine = game.card.cloneCardDefine(infoData.cardDefine);
          var cardPoolRef = getEnvCardPoolRef(infoData.cardDefine.cardPoolId);
          var skins = game.card.cloneCardSkins(cardPoolRef, infoData.cardDefine.id);
          var displayObj = new UI.CardPoolDisplayObject(newCardDefine);
          result = new UI.CardPoolDisplayPage()
          {
            cardPoolId = newCardDefine.cardPoolId,
            displayObj = displayObj,
            skins = skins,
          };
          _displayPagePool.Add(result);
        }
        else if (infoData.buffDefine != null)
        {
          var newBuffDefine = game.card.cloneBuffDefine(infoData.buffDefine);
          var skins = game.card.cloneBuffSkins(infoData.buffDefine);
          var displayObj = new UI.CardPoolDisplayObject(newBuffDefine);
          result = new UI.CardPoolDisplayPage()
          {
            cardPoolId = newBuffDefine.cardPoolId,
            displayObj = displayObj,
            skins = skins,
          };
          _displayPagePool.Add(result);
        }
        else if (infoData.actionDefine != null)
        {
          var newActionDefine = game.card.cloneActionDefine(infoData.actionDefine.cardPoolId, infoData.actionDefine);
          var displayObj = new UI.CardPoolDisplayObject(newActionDefine);
          result = new CardPoolDisplayPage
          {
            cardPoolId = newActionDefine.cardPoolId,
            displayObj = displayObj,
          };
          _displayPagePool.Add(result);
        }
        else if (infoData.ruleLogic != null)
        {
          var newRuleLogic = game.card.cloneRuleLogic(infoData.ruleLogic.cardPoolId, infoData.ruleLogic);
          var displayObj = new UI.CardPoolDisplayObject(newRuleLogic);
          result = new CardPoolDisplayPage
          {
            cardPoolId = newRuleLogic.cardPoolId,
            displayObj = displayObj,
          };
          _displayPagePool.Add(result);
        }
      }
      return result;
    }
    /// <summary>
    /// The object is pushed before the previous editor is hidden, so the stack already holds it
    /// when closeCurrentEditor later pops.
    /// </summary>
    private async Task openEditorByObject(UI.CardPoolDisplayObject data)
    {
      var page = getDisplayPage(data);
      _displayObjectStack.Push(data);
      // 停用或者关闭当前打开的页面
      if (_currentEditor)
      {
        _currentEditor.hide();
      }
      _ui.gameObject.SetActive(false);
      _currentEditor = await openEditorByPage(page);
    }
    /// <summary>
    /// Makes the page's pool current before showing the editor, so opening a card from another pool
    /// switches curCardPoolId to that pool. An unrecognised type returns null and leaves the
    /// current pool unchanged.
    /// </summary>
    private async Task<UI.CardPoolEditor> openEditorByPage(UI.CardPoolDisplayPage page)
    {
      UI.CardPoolEditor editor = null;
      switch (page.displayObj.type)
      {
        case CardPoolDisplayObject.Type.Card:
          editor = scene.cardEditor;
          break;
        case CardPoolDisplayObject.Type.Buff:
          editor = scene.buffEditor;
          break;
        case CardPoolDisplayObject.Type.Action:
          editor = scene.actionEditor;
          break;
        case CardPoolDisplayObject.Type.RuleLogic:
          editor = scene.ruleEditor;
          break;
      }
      if (editor != null)
      {
        var poolInfo = getCardPoolInfo(page.cardPoolId);
        await setCurrentCardPool(poolInfo);
        await editor.display(page);
      }
      return editor;
    }
    /// <summary>
    /// A clone is added only the first time a pool becomes current; later calls keep the existing
    /// clone and its edits. The environment is reloaded on every call.
    /// </summary>
    private async Task setCurrentCardPool(CardPoolInfo poolInfo)
    {
      game.editor.setCurrentCardPoolId(poolInfo.cardPoolId);
      if (!_cardPoolInfoClones.Exists(c => c.cardPoolId == poolInfo.cardPoolId))
      {
        _cardPoolInfoClones.Add(cloneCardPoolInfo(poolInfo));
      }
      // 同时重新加载卡池环境
      await game.editor.reloadCardPoolEnv(poolInfo);
    }
    /// <summary>
    /// All clones are dropped together with the current id and the environment.
    /// </summary>
    private void clearCurrentCardPool()
    {
      game.editor.setCurrentCardPoolId(-1);
      _cardPoolInfoClones.Clear();
      game.editor.clearCardPoolEnv();
    }
    private ICardPoolReference[] getCardPoolEnv()
    {
      return game.editor.getEnvCardPoolRefs();
    }
    private GeneratedRuleLogic[] getRuleLogics()
    {
      var cardPoolRef = getCurrentCardPoolRef();
      return game.card.getRuleLogics(cardPoolRef);
    }
    private ICardPoolReference getLocalCardPoolRef(long cardPoolId)
    {
      return game.card.getLocalCardPoolReference(cardPoolId);
    }
    /// <summary>
    /// Resolves the id against the current environment's references, which can differ from the
    /// local pool reference.
    /// </summary>
    private ICardPoolReference getEnvCardPoolRef(long cardPoolId)
    {
      return game.card.getCardPoolReferenceInEnv(cardPoolId, getCardPoolEnv());
    }
    private ICardPoolReference getCurrentCardPoolRef()
    {
      return CardPoolReferenceHelper.ToReference(getCurrentCardPoolInfo());
    }
    private CardPoolInfo getEditingCardPoolInfo(long cardPoolId)
    {
      return _cardPoolInfoClones.FirstOrDefault(c => c.cardPoolId == cardPoolId);
    }
    private CardPoolInfo getLocalCardPoolInfo(long cardPoolId)
    {
      return game.card.getLocalCardPoolInfo(cardPoolId);
    }
    /// <summary>
    /// The editing clone wins over the stored local info when both exist.
    /// </summary>
    private CardPoolInfo getCardPoolInfo(long cardPoolId)
    {
      return getEditingCardPoolInfo(cardPoolId) ?? getLocalCardPoolInfo(cardPoolId);
    }
    /// <summary>
    /// Gives null when the current pool was never set through setCurrentCardPool, for example after
    /// clearCurrentCardPool.
    /// </summary>
    private CardPoolInfo getCurrentCardPoolInfo()
    {
      return getEditingCardPoolInfo(curCardPoolId);
    }
    private CardPoolInfo cloneCardPoolInfo(CardPoolInfo poolInfo)
    {
      return new CardPoolInfo(poolInfo);
    }
    /// <summary>
    /// There are three variants. An innate pool outside the Unity editor offers only confirm, which
    /// discards and closes, or cancel. forceSave offers save or don't save, and both close, even
    /// when saving fails. The default adds cancel and closes after saving only when trySaveCardPool
    /// reports success.
    /// </summary>
    private void showSaveCurrentCardPoolDialog(bool forceSave)
    {
      string title = game.lang._("警告");
      CardPoolInfo curPool = getCurrentCardPoolInfo();
      string desc = null;
      string[] options = null;
      Action<int> onClick = null;
      if (!Application.isEditor && game.card.isInnateCardPool(curCardPoolId))
      {
        desc = game.lang._(EDITOR_TRY_TO_SAVE_STANDARD_CARDPOOL);
        options = new string[]
        {
          game.lang._("确认"),
          game.lang._("取消")
        };
        onClick = async (index) =>
        {
          if (index == 0)
          {
            await quitCardPool();
            await closeCurrentEditor();
          }
        };
      }
      else
      {
        string cardPoolName = game.card.getCardPoolName(curPool);
        desc = game.lang._(EDITOR_NEED_TO_SAVE_CARDPOOL, cardPoolName);
        if (forceSave)
        {
          options = new string[]
          {
            game.lang._("保存"),
            game.lang._("不保存"),
          };
          onClick = async (index) =>
          {
            if (index == 0)
            {
              await saveCardPool();
            }
            await quitCardPool();
            await closeCurrentEditor();
          };
        }
        else
        {
          options = new string[]
          {
            game.lang._("保存"),
            game.lang._("不保存"),
            game.lang._("取消"),
          };
          onClick = async (index) =>
          {
            switch (index)
            {
              case 0:
                trySaveCardPool(async success =>
                {
                  if (success)
                  {
                    await quitCardPool();
                    await closeCurrentEditor();
                  }
                });
                break;
              case 1:
                await quitCardPool();
                await closeCurrentEditor();
                break;
              case 2:
              default:
                break;
            }
          };
        }
      }
      game.ui.dialog.ShowOptions(title, desc, options, onClick);
    }
    /// <summary>
    /// With more than one stack entry, the top is popped, its page is dropped unless another entry
    /// still refers to the same object, and the new top is reopened, which makes its pool current.
    /// With one entry left, the stack and page cache are cleared and the current pool's edit panel
    /// is shown again.
    /// </summary>
    private async Task closeCurrentEditor()
    {
      _currentEditor.hide();
      _currentEditor = null;
      if (_displayObjectStack.Count > 1)
      {
        // 弹出一个正在编辑的对象
        var remove = _displayObjectStack.Pop();
        // 如果所有编辑堆栈没有该对象的绑定页面了，就去除该页面
        if (!_displayObjectStack.Contains(remove))
        {
          removeDisplayPageOfObject(remove.getObj());
        }
        CardPoolDisplayObject objToDisplay = _displayObjectStack.Peek();
        var objPage = getDisplayPage(objToDisplay);
        _currentEditor = await openEditorByPage(objPage);
      }
      else
      {
        _displayObjectStack.Clear();
        _displayPagePool.Clear();
        display(false);
      }
    }
    /// <summary>
    /// Prompts only when the current pool is not the first one opened, has unsaved changes, the
    /// stack is not empty, and at most one stack entry belongs to this pool. Example: from pool A a
    /// card of pool B is opened and edited; closing it prompts for B. With two open B entries, no
    /// prompt appears.
    /// </summary>
    private bool needToSaveCurrentCardPoolOnEditorClose()
    {
      if(curCardPoolId==_firstOpenedCardPoolId)
      {
        return false;
      }
      if (!isCardPoolUnsaved(curCardPoolId))
      {
        return false;
      }
      if (_displayObjectStack.Count <= 0)
      {
        return false;
      }
      if (_displayObjectStack.Count(obj => getDisplayPage(obj).cardPoolId==curCardPoolId) > 1)
      {
        return false;
      }
      return true;
    }
    /// <summary>
    /// The button is enabled only while the copied card still resolves; a stale copy is cleared
    /// here.
    /// </summary>
    private void updatePasteButton()
    {
      if (_copyingCard != null)
      {
        var cardPoolRef = getLocalCardPoolRef(_copyingCard.cardPoolId);
        bool valid = game.card.getCardDefine(cardPoolRef, _copyingCard.defineId) != null;
        if (valid)
        {
          _ui.setPasteButtonInteractable(true);
        }
        else
        {
          _ui.setPasteButtonInteractable(false);
          _copyingCard = null;
        }
      }
      else
      {
        _ui.setPasteButtonInteractable(false);
      }
    }
    /// <summary>
    /// The editor waiting task blocks the scene until endWaiting runs; callers pair the two in
    /// try/finally.
    /// </summary>
    private void startWaiting()
    {
      scene.waitingBlocker.addWaitingTask(WaitingTask.Editor, null, false);
    }
    private void endWaiting()
    {
      scene.waitingBlocker.removeWaitingTask(WaitingTask.Editor);
    }
    private void startCardPoolListWaiting()
    {
      _ui.setCardPoolListWaiting(true);
    }
    private void endCardPoolListWaiting()
    {
      _ui.setCardPoolListWaiting(false);
    }
    /// <summary>
    /// The name is read in the name language and the image in the image language, which can differ
    /// after the name language is changed.
    /// </summary>
    private async Task updateCardPoolImageButton()
    {
      var cardPoolInfo = getCurrentCardPoolInfo();
      string poolName = game.card.getLocalizedCardPoolName(cardPoolInfo, _curCardPoolNameLang);
      var image = await game.card.loadImage(cardPoolInfo, game.card.getLocalizedCardPoolImagePath(cardPoolInfo, _curCardPoolImageLang), true);
      _ui.updateCurCardPoolInfo(poolName, image);
    }
    #endregion
    #endregion

    /// <summary>
    /// Order fixes the rule menu indexes used by display and onClickAddRuleItemCallback; the event
    /// rule entry comes after the last one.
    /// </summary>
    private static GameRuleLogicType[] _gameRuleLogicTypes = new GameRuleLogicType[]
    {
      GameRuleLogicType.PenaltyDraw,
      GameRuleLogicType.Mana,
      GameRuleLogicType.Heartstone,
      GameRuleLogicType.TurnUpdate,
    };


    #region Additional Class
    /// <summary>
    /// Hands the picked pools to the editor on confirmation; Confirm returns false when the
    /// selection would create a cycle, and in that case nothing is added.
    /// </summary>
    public class CardPoolSelectSourceDependency : CardPoolSelectSource
    {
      private EditorCtrl _editor;

      public CardPoolSelectSourceDependency(EditorCtrl editor, IEnumerable<CardPoolReference> poolRef) : base(poolRef)
      {
        _editor = editor;
      }

      public override bool Confirm()
      {
        return _editor.setCardPoolDependencies(_selectedCardPools);
      }
    }
    #endregion
  }
}
