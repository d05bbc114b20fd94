/*
 * Runs a workshop screen for browsing, previewing, downloading, uploading, deleting and commenting
 * on shared card pools, using the inherited game and scene objects for network, card storage,
 * cache and dialogs. Awake wires the panel's events to handlers. The browse state (_viewingUser,
 * _page, _sorting, _searchFilter) feeds loadPage, which fills _currentPageCardPools, the array
 * that item clicks index into. Opening a pool first caches that pool and its transitive
 * dependencies under a cancellable preview task, and only then renders its details. Downloading
 * reuses the same dependency walk and records every file it writes, so a cancelled or failed
 * download can be rolled back. Comments go through a CommentSource chosen by whichever details
 * page opened the dialog, so one submit path serves both pools and single cards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Game;
using MukioI18n;
using TouhouCardEngine;
using TouhouCardEngine.Shared;
using TouhouHeartstone;
using UI;
using UI.Common;
using UnityEngine;
using static UI.WorkshopPanel;

namespace Controllers
{

    /// <summary>
    /// Screen controller owned by MainSceneCtrl. All of its state is per-instance and is touched
    /// only from UI callbacks and the tasks they start.
    /// </summary>
    class WorkshopCtrl : GameObjectCtrl<MainSceneCtrl>
    {

        [TranslateMsg("创意工坊-按钮文字，{0}为加载进度百分比")]
        const string TASK_DOWNLOADING = "下载中（{0}%）";

        [TranslateMsg("创意工坊-描述文本模板，{0}为年，{1}为月，{2}为日，{3}为小时，{4}为分钟")]
        const string DATETIME_TEMPLATE = "{0}年{1}月{2}日 {3}:{4}";

        [TranslateMsg("创意工坊-排序方法")]
        const string SORTING_HOTTEST = "最热门";
        [TranslateMsg("创意工坊-排序方法")]
        const string SORTING_NEWEST = "最新上传";
        [TranslateMsg("创意工坊-排序方法")]
        const string SORTING_RATING = "最高评分";

        [TranslateMsg("创意工坊-尝试上传卡池时出现的错误描述，{0}为错误信息")]
        const string ERROR_UPLOADING_CARDPOOL = "尝试上传卡池时出现错误：{0}";
        [TranslateMsg("创意工坊-尝试上传拥有丢失卡池依赖的卡池时出现的错误描述")]
        const string ERROR_UPLOADING_CARDPOOL_HAS_MISSING_DEPENDENCY = "该卡池拥有丢失的卡池依赖，无法上传。";
        [TranslateMsg("创意工坊-尝试上传拥有过时卡池依赖的卡池时出现的错误描述")]
        const string ERROR_UPLOADING_CARDPOOL_HAS_OUTDATED_DEPENDENCY = "该卡池拥有过时的卡池依赖，无法上传。";
        [TranslateMsg("创意工坊-尝试上传拥有未上传卡池依赖的卡池时出现的错误描述，{0}为未上传卡池")]
        const string ERROR_UPLOADING_CARDPOOL_HAS_NOT_UPLOADED_DEPENDENCY = "无法上传该卡池。\n以下依赖卡池没有被上传至创意工坊，或尚未通过审核：\n{0}";
        [TranslateMsg("创意工坊-下载卡池时出现的错误描述，{0}为错误信息")]
        const string ERROR_DOWNLOADING_CARDPOOL = "下载卡池时出现错误：{0}";
        [TranslateMsg("创意工坊-查看卡池时出现的错误描述，{0}为错误信息")]
        const string ERROR_PREVIEWING_CARDPOOL = "查看卡池时出现错误：{0}";
        [TranslateMsg("创意工坊-查看卡牌时出现的错误描述，{0}为错误信息")]
        const string ERROR_PREVIEWING_CARD = "查看卡牌时出现错误：{0}";
        [TranslateMsg("创意工坊-尝试下载已经存在的卡池时出现的错误描述")]
        const string ERROR_DOWNLOAD_DELETED_CARDPOOL = "该卡池已被删除，无法下载。";
        [TranslateMsg("创意工坊-尝试下载已经存在的卡池时出现的错误描述")]
        const string ERROR_DOWNLOADING_CARDPOOL_ALREADY_EXISTS = "该卡池在本地已存在，请先将其删除。";
        [TranslateMsg("创意工坊-尝试下载已经存在本地依赖的卡池时出现的错误描述，{0}为冲突的卡池")]
        const string ERROR_DOWNLOADING_CARDPOOL_DEPENDENCY_CONFLICT = "本地卡池与该卡池所依赖的卡池冲突，无法下载：\n{0}";
        [TranslateMsg("创意工坊-删除卡池时出现的错误描述，{0}为错误信息")]
        const string ERROR_DELETING_CARDPOOL = "删除卡池时出现错误：{0}";
        [TranslateMsg("创意工坊-尝试删除正在下载的卡池时")]
        const string ERROR_CANNOT_DELETE_DOWNLOADING_CARDPOOL = "你不能删除正在下载的卡池。";
        [TranslateMsg("创意工坊-尝试上传低格式版本卡池")]
        const string ERROR_CARD_POOL_VERSION_OUTDATED = "卡池格式过旧，请尝试重新保存卡池以更新卡池格式。";

        [TranslateMsg("创意工坊-尝试在下载时离开的警告")]
        const string WARNING_QUIT_WHILE_DOWNLOADING = "正在下载卡池，退出创意工坊会取消下载。\n您确认要退出吗？";
        [TranslateMsg("创意工坊-尝试删除卡池时出现的警告，{0}为卡池名字")]
        const string WARNING_DELETE_CARD_POOL = "您确认要删除卡池“{0}”吗？";

        [TranslateMsg("创意工坊-尝试不输入描述时上传卡池时出现的提示描述")]
        const string HINT_INPUT_DESCRIPTION = "请输入卡池描述。";
        [TranslateMsg("创意工坊-尝试不勾选同意创意工坊规则上传卡池时出现的提示描述")]
        const string HINT_AGREE_RULE_FIRST = "请先同意<b>创意工坊使用规则</b>。";
        [TranslateMsg("创意工坊-上传卡池成功后的提示描述")]
        const string HINT_UPLOAD_CARDPOOL_SUCCESS = "卡池上传成功，请等待工作人员进行审核。";
        [TranslateMsg("创意工坊-上传卡池资源失败后的提示描述，{0}为未上传的资源数量")]
        const string HINT_UPLOAD_RESOURCE_FAILED = "卡池上传失败，有{0}个资源未上传。";
        [TranslateMsg("创意工坊-尝试上传已经上传的卡池后的提示描述")]
        const string HINT_CARD_POOL_ALREADY_UPLOADED = "该卡池的同一版本已被上传至创意工坊，无需再次上传。\n请考虑提升卡池版本再试。";
        [TranslateMsg]
        const string HINT_GUEST_NOT_VALID = "游客不能使用此功能";

        [TranslateMsg("创意工坊-上传进度-上传卡池文件")]
        const string UPLOAD_PROGRESS_UPLOADING_POOL_FILE = "上传卡池文件中……";
        [TranslateMsg("创意工坊-上传进度-上传卡池资源")]
        const string UPLOAD_PROGRESS_UPLOADING_RESOURCES = "上传卡池资源中……";

        [TranslateMsg("创意工坊-查看其他用户的卡池时的说明")]
        const string VIEWING_USER_NAME_TEMPLATE = "正在查看：{0}上传的卡池";

        [TranslateMsg("创意工坊-下载按钮文本")]
        const string BUTTON_TEXT_DOWNLOAD = "下载";
        [TranslateMsg("创意工坊-下载按钮文本")]
        const string BUTTON_TEXT_CANCEL_DOWNLOADING = "取消下载";

        [TranslateMsg("创意工坊-空的卡池说明")]
        const string NO_DESCRIPTION_PROVIDED = "未提供说明。";

        [TranslateMsg("创意工坊-审核意见结果模板，{0}为审核结果，{1}为意见")]
        const string REVIEW_TEMPLATE = "{0}{1}";
        [TranslateMsg("创意工坊-审核意见结果")]
        const string REVIEW_RESULT_PASS = "[同意]";
        [TranslateMsg("创意工坊-审核意见结果")]
        const string REVIEW_RESULT_NOT_PASS = "[拒绝]";
        [TranslateMsg("创意工坊-审核意见结果")]
        const string REVIEW_RESULT_COMMENT = "[讨论]";

        /// <summary>
        /// _sortNames and _sortValues are parallel arrays. Awake fills the sort dropdown from
        /// _sortNames, and onSortChangedCallback uses the chosen index to read _sortValues, so both
        /// arrays must stay in the same order and have the same length.
        /// </summary>
        static string[] _sortNames = new string[] { SORTING_HOTTEST, SORTING_NEWEST, SORTING_RATING };
        static Sorting[] _sortValues = new Sorting[] { Sorting.Hottest, Sorting.Newest, Sorting.Rating };


        /// <summary>
        /// Maps each sorting to the keyword sent to the server. loadPage falls back to "new" for
        /// any sorting missing from this table.
        /// </summary>
        static Dictionary<Sorting, string> sortingStrings = new Dictionary<Sorting, string>()
        {
            { Sorting.Hottest, "hot" },
            { Sorting.Newest, "new" },
            { Sorting.Rating, "rate" },
        };

        [TranslateMsg("创意工坊-卡池状态")]
        const string STATE_PENDING = "等待上传资源";
        [TranslateMsg("创意工坊-卡池状态")]
        const string STATE_REVIEWING = "审核中";
        [TranslateMsg("创意工坊-卡池状态")]
        const string STATE_PASS = "已通过";
        [TranslateMsg("创意工坊-卡池状态")]
        const string STATE_NOT_PASS = "未通过";
        [TranslateMsg("创意工坊-卡池状态")]
        const string STATE_OLD_VERSION = "旧版本";
        [TranslateMsg("创意工坊-卡池状态")]
        const string STATE_REVIEWING_OLD_VERSION = "旧版本（审核中）";
        [TranslateMsg("创意工坊-卡池状态")]
        const string STATE_DELETED = "已删除";

        /// <summary>
        /// Label for each server-side pool state. getStateText returns a generic unknown label for
        /// any state not listed here.
        /// </summary>
        static Dictionary<NitoriNetwork.Common.WorkshopCardPoolState, string> _stateTexts = new Dictionary<NitoriNetwork.Common.WorkshopCardPoolState, string>()
        {
            {NitoriNetwork.Common.WorkshopCardPoolState.PendingResource,STATE_PENDING },
            {NitoriNetwork.Common.WorkshopCardPoolState.Reviewing,STATE_REVIEWING },
            {NitoriNetwork.Common.WorkshopCardPoolState.ReviewingOlderVersion,STATE_REVIEWING_OLD_VERSION },
            {NitoriNetwork.Common.WorkshopCardPoolState.Pass,STATE_PASS },
            {NitoriNetwork.Common.WorkshopCardPoolState.NotPass,STATE_NOT_PASS },
            {NitoriNetwork.Common.WorkshopCardPoolState.Updated,STATE_OLD_VERSION },
            {NitoriNetwork.Common.WorkshopCardPoolState.Deleted,STATE_DELETED },
        };

        [TranslateMsg("创意工坊-卡池下载完毕提示文本")]
        const string CARD_POOL_DOWNLOADED = "卡池下载完毕";

        /// <summary>
        /// The progress bar gives the first 25% to the pool file and the other 75% to resources;
        /// the two shares add up to 1. For example, with 3 of 4 resources done the bar shows 0.25 +
        /// 0.75 * 0.75 = 0.8125.
        /// </summary>
        const float cardPoolFileProgress = 0.25f;
        const float cardPoolResourceProgress = 0.75f;

        /// <summary>
        /// Cache keyed "id_version" (pool 12 at version 3 is "12_3"), filled by
        /// getWorkshopCardPoolInfo. updatePage clears it on every page load, so pool info is
        /// refetched at most once per load.
        /// </summary>
        private Dictionary<string, NitoriNetwork.Common.WorkshopCardPoolInfo> _cardPoolCacheDict = new Dictionary<string, NitoriNetwork.Common.WorkshopCardPoolInfo>();

        /// <summary>
        /// IDs of the pools in the download group that is running now. validateCardPoolDelete
        /// checks this list, and startDownload clears it when the download ends.
        /// </summary>
        private List<long> _downloadingCardPools = new List<long>();

        /// <summary>
        /// Every pool reference and full resource path written by the current download, kept so
        /// deleteDownloadedFiles can remove them after a cancel or an error.
        /// </summary>
        private List<ICardPoolReference> _downloadedCardPools = new List<ICardPoolReference>();
        private List<string> _downloadedResources = new List<string>();

        /// <summary>
        /// Page sizes. With hot browsing, page 0 holds only _hotPoolCount pools; see
        /// getPoolPageOffset for how later pages are shifted.
        /// </summary>
        [SerializeField]
        private int _poolCountPerPage = 16;
        [SerializeField]
        private int _hotPoolCount = 3;


        /// <summary>
        /// Used both as the request size for comments and as the threshold that enables the
        /// next-page button.
        /// </summary>
        [SerializeField]
        private int _cardPoolCommentPerPage = 20;
        [SerializeField]
        private int _cardCommentPerPage = 20;

        /// <summary>
        /// True while updatePage is running. updateBrowseComponents reads it to lock the browse
        /// controls.
        /// </summary>
        private bool _loadingPage;
        /// <summary>
        /// -1 means all users' pools are listed; a value of 0 or more lists one user's uploads and
        /// also turns off the hot layout (see isHotBrowse).
        /// </summary>
        private int _viewingUser = -1;
        /// <summary>
        /// Pools returned for the current page. Both the hot-item and browse-item click handlers
        /// index into it, because only one of the two lists is filled for any page.
        /// </summary>
        private NitoriNetwork.Common.WorkshopCardPoolInfo[] _currentPageCardPools = null;


        /// <summary>
        /// Zero-based comment page of the viewed pool; it is reset to 0 each time a pool is opened.
        /// </summary>
        private int _cardPoolCommentPage = 0;
        private NitoriNetwork.Common.WorkshopCardPoolInfo _viewingCardPool = null;

        /// <summary>
        /// Zero-based comment page of the viewed card; it is reset to 0 each time a card is opened.
        /// </summary>
        private int _cardCommentPage = 0;
        private CardDetailsData _viewingCard = null;

        /// <summary>
        /// Non-null only while viewCardPool is caching a pool group. updateDownloadButton tests
        /// _previewCacheTask to keep download disabled until caching ends.
        /// </summary>
        private CancellationTokenSource _previewCacheCts = null;
        private Task _previewCacheTask = null;

        /// <summary>
        /// _downloadTask is non-null exactly while startDownload is running. The return,
        /// download-button and unauthorized paths test it, or its token source, to decide whether
        /// to cancel.
        /// </summary>
        private CancellationTokenSource _downloadCts = null;
        private Task _downloadTask = null;

        /// <summary>
        /// Target of the open comment dialog. It is set when the dialog opens and cleared when the
        /// dialog closes or a submit succeeds.
        /// </summary>
        private CommentSource _commentSource = null;

        private int _page;
        private Sorting _sorting;
        private string _searchFilter;
        /// <summary>
        /// Snapshot of the uploadable local pools shown in the select panel; a clicked row index
        /// points into it. _uploadingPoolId is the pool chosen from it.
        /// </summary>
        private CardPoolInfo[] _selectingUploadPools;
        private long _uploadingPoolId;

        [SerializeField]
        private UI.WorkshopPanel _ui;
        [SerializeField]
        private CardListPanelCtrl _cardPreviewList;

        /// <summary>
        /// Resets every side panel and the viewed pool, then forces a reload of the all-users list,
        /// even if that list was already showing.
        /// </summary>
        public async Task display()
        {
            gameObject.SetActive(true);
            updateBrowseComponents();
            _ui.setSelectUploadPoolPanelVisible(false);
            _ui.setUploadPoolPanelVisible(false);
            _ui.setCardPoolDetailsStateVisible(false);
            _ui.setDownloadProgressVisible(false);
            _ui.hideHintMessage();
            quitFromCardPool();
            await viewUser(-1, true);
        }
        public void hide()
        {
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Runs once per instance, so each handler is subscribed once. _sorting starts as the first
        /// entry of _sortValues, which lines up with the first dropdown item.
        /// </summary>
        void Awake()
        {
            _sorting = _sortValues.FirstOrDefault();
            _ui.setSortItems(_sortNames.Select((n) => game.lang._(n)).ToArray());
            _ui.onReturnClick += onReturnClickCallback;
            _ui.onSortChanged += onSortChangedCallback;
            _ui.onViewMineClicked += onViewMineClickedCallback;
            _ui.onHomeClicked += onHomeClickedCallback;
            _ui.onSearchFilterChanged += onSearchFilterChangedCallback;
            _ui.onRefreshClicked += onRefreshClickedCallback;
            _ui.onHotCardPoolItemClick += onClickHotCardPoolItemCallback;
            _ui.onBrowseCardPoolItemClick += onClickCardPoolItemCallback;
            _ui.onPageButtonClicked += onPageButtonClickCallback;
            _ui.onUploadClick += onUploadClickCallback;
            _ui.onCardPoolDetailsDeleteClicked += onDeleteCardPoolClickedCallback;
            _ui.onCardPoolDetailsCreatorClicked += onCreatorClickedCallback;
            _ui.onCardPoolDetailsDownloadClick += onDownloadClickCallback;
            _ui.onCardPoolDetailsTabClick += onCardPoolDetailsTabClickCallback;
            _ui.onCardPoolDetailsCommentButtonClick += onCardPoolDetailsCommentButtonClickCallback;
            _ui.onCardPoolDetailsCommentPageButtonClick += onCardPoolDetailsCommentPageButtonClickCallback;
            _ui.onUploadPanelSelectCardPoolCloseButtonClick += onClickSelectUploadPoolCloseButtonCallback;
            _ui.onUploadPanelCardPoolItemClick += onClickSelectUploadPoolItemCallback;
            _ui.onClickWorkshopRuleViewButton += onClickWorkshopRuleViewButtonCallback;
            _ui.onUploadPanelConfirmButtonClick += onClickUploadConfirmButtonCallback;
            _ui.onUploadPanelCloseButtonClick += onClickUploadCloseButtonCallback;
            _ui.onCardDetailsSoundPlayClicked += onCardDetailsSoundPlayClickedCallback;
            _ui.onCardDetailsTabClick += onCardDetailsTabClickCallback;
            _ui.onCardDetailsCommentButtonClick += onCardDetailsCommentButtonClickCallback;
            _ui.onCardDetailsCommentPageButtonClick += onCardDetailsCommentPageButtonClickCallback;
            _ui.onCommentDialogClose += onCommentDialogCloseCallback;
            _ui.onSubmitComment += onSubmitCommentCallback;

            _cardPreviewList.enableCount(false);
            _cardPreviewList.onClickCard += onCardPreviewItemClickCallback;
        }

        /// <summary>
        /// Back works in layers: card details close to pool details, pool details close to the
        /// browse list, and only from the browse list does the screen close. Closing during a
        /// download needs confirmation; cancelling the token makes startDownload roll back the
        /// files written so far.
        /// </summary>
        async void onReturnClickCallback()
        {
            if (_viewingCard != null)
            {
                quitFromCardDetails();
                return;
            }
            if (_viewingCardPool != null)
            {
                quitFromCardPool();
                return;
            }
            if (_downloadTask != null)
            {
                string dialogTitle = game.lang._("警告");
                string message = game.lang._(WARNING_QUIT_WHILE_DOWNLOADING);
                if (await game.ui.dialog.ShowQuestionAsync(dialogTitle, message))
                {
                    // The download may have ended while the question was open, and its token
                    // source with it.
                    _downloadCts?.Cancel();
                }
                else
                {
                    // Declining the question keeps the screen open and lets the download go on.
                    return;
                }
            }
            // Stops any preview caching still running, so it does not go on after the screen is
            // hidden.
            cancelPreviewCaching();
            hide();
            scene.menu.display();
        }

        /// <summary>
        /// The index comes from the dropdown built from _sortNames. The page goes back to 0 because
        /// page sizes differ between hot and non-hot sortings.
        /// </summary>
        void onSortChangedCallback(int index)
        {
            _sorting = _sortValues[index];
            _page = 0;
            _ = updatePage();
        }

        void onHomeClickedCallback()
        {
            _ = viewUser(-1);
        }

        /// <summary>
        /// Does nothing while no user is signed in. The UID is narrowed to int to match
        /// _viewingUser.
        /// </summary>
        void onViewMineClickedCallback()
        {
            if (game.network.logic.UserInfo == null)
            {
                return;
            }
            _ = viewUser((int)game.network.logic.UserInfo.UID);
        }

        /// <summary>
        /// A new filter starts again from page 0. The filter is only sent in the all-users search
        /// (see loadPage).
        /// </summary>
        void onSearchFilterChangedCallback(string filter)
        {
            _searchFilter = filter;
            _page = 0;
            _ = updatePage();
        }



        /// <summary>
        /// The index points into _currentPageCardPools, which on hot page 0 holds exactly the hot
        /// items.
        /// </summary>
        async void onClickHotCardPoolItemCallback(int index)
        {
            var info = _currentPageCardPools[index];
            await viewCardPool(info);
        }

        async void onClickCardPoolItemCallback(int index)
        {
            var info = _currentPageCardPools[index];
            await viewCardPool(info);
        }

        async void onRefreshClickedCallback()
        {
            await updatePage();
        }

        /// <summary>
        /// Moves one page either way. updateBrowseComponents disables previous on page 0 and
        /// disables next when the last page came back short, which keeps _page in range.
        /// </summary>
        async void onPageButtonClickCallback(bool next)
        {
            _page += next ? 1 : -1;
            await updatePage();
        }


        /// <summary>
        /// Only one rule blocks a delete: the pool must not be part of the download group that is
        /// running now.
        /// </summary>
        bool validateCardPoolDelete(NitoriNetwork.Common.WorkshopCardPoolInfo poolInfo, out string errorMessage)
        {
            if (_downloadingCardPools.Contains(poolInfo.ID))
            {
                errorMessage = game.lang._(ERROR_CANNOT_DELETE_DOWNLOADING_CARDPOOL);
                return false;
            }

            errorMessage = null;
            return true;
        }
        /// <summary>
        /// Silently ignored unless a user is signed in and is the author of the viewed pool. After
        /// that come the download check and a confirmation naming the pool.
        /// </summary>
        async void onDeleteCardPoolClickedCallback()
        {
            var userInfo = game.network.logic.UserInfo;
            if (userInfo == null)
            {
                return;
            }
            if (_viewingCardPool == null || _viewingCardPool.Author != userInfo.UID)
            {
                return;
            }

            if (!validateCardPoolDelete(_viewingCardPool, out var reason))
            {
                string str = game.lang._("错误");
                game.ui.dialog.ShowConfirm(str, reason);
                return;
            }

            string dialogTitle = game.lang._("警告");
            string message = game.lang._(WARNING_DELETE_CARD_POOL, _viewingCardPool.Name);
            if (await game.ui.dialog.ShowQuestionAsync(dialogTitle, message))
            {
                await deleteCardPool();
            }
        }

        /// <summary>
        /// Starts loading the author's list without awaiting it, then switches the view back to
        /// browse right away.
        /// </summary>
        void onCreatorClickedCallback()
        {
            if (_viewingCardPool == null)
            {
                return;
            }
            _ = viewUser((int)_viewingCardPool.Author);
            quitFromCardPool();
        }

        void onCardPoolDetailsTabClickCallback(WorkshopPanel.CardPoolDetailPage page)
        {
            _ui.setCardPoolDetailsPage(page);
        }

        /// <summary>
        /// Guests get a hint instead of the dialog. Otherwise the new comment source is bound to
        /// the pool being viewed at this moment.
        /// </summary>
        void onCardPoolDetailsCommentButtonClickCallback()
        {
            if (game.network.logic.isGuest)
            {
                string title = game.lang._("提示");
                string message = game.lang._(HINT_GUEST_NOT_VALID);
                game.ui.dialog.ShowConfirm(title, message);
                return;
            }

            if (_viewingCardPool == null)
            {
                return;
            }
            _commentSource = new CommentSourceCardPool(this, _viewingCardPool);
            _ui.showCommentDialog();
        }

        /// <summary>
        /// There is no lower bound here; the previous button is disabled on page 0 by
        /// updateCardPoolComments.
        /// </summary>
        async void onCardPoolDetailsCommentPageButtonClickCallback(bool next)
        {
            if (_viewingCardPool == null)
            {
                return;
            }
            _cardPoolCommentPage += next ? 1 : -1;
            await updateCardPoolComments(_viewingCardPool.ID);
        }

        /// <summary>
        /// The index counts only sound refs with a non-empty path. This is the same filter
        /// CardDetailsData.getViewData uses to build the sound list, so row i of the UI maps to
        /// refs[i]. An out-of-range index or a missing skin or clip is ignored.
        /// </summary>
        async void onCardDetailsSoundPlayClickedCallback(int index)
        {
            var info = _viewingCardPool;
            if (info == null)
            {
                return;
            }
            var cardDefine = _viewingCard?.cardDefine;
            if (cardDefine == null)
            {
                return;
            }

            var cardManager = game.card;
            // Skins and sounds are looked up through the workshop ID and version of the viewed
            // pool, which match the entry written to the cache during preview.
            var poolReference = new CardPoolReference(info.ID, (int)info.Version);
            var skin = cardManager.getCardSkin(poolReference, cardDefine.id);
            if (skin == null)
            {
                return;
            }
            var refs = skin.getAllSoundRefs().Where((r) => !string.IsNullOrEmpty(r.path)).ToArray();
            if (index < 0 || index >= refs.Length)
            {
                return;
            }
            var @ref = refs[index];

            var clip = await cardManager.loadSound(poolReference, @ref.path);
            if (clip == null)
            {
                return;
            }

            game.seManager.playSE(clip);
        }

        void onCardDetailsTabClickCallback(WorkshopPanel.CardDetailPage page)
        {
            _ui.setCardDetailsPage(page);
        }

        /// <summary>
        /// Needs a signed-in, non-guest user, a viewed pool and a card with a define. The comment
        /// source captures the card's define id.
        /// </summary>
        void onCardDetailsCommentButtonClickCallback()
        {
            if (game.network.logic.isGuest)
            {
                string title = game.lang._("提示");
                string message = game.lang._(HINT_GUEST_NOT_VALID);
                game.ui.dialog.ShowConfirm(title, message);
                return;
            }
            if (_viewingCardPool == null)
            {
                return;
            }
            if (_viewingCard?.cardDefine == null)
            {
                return;
            }
            _commentSource = new CommentSourceCard(this, _viewingCardPool, _viewingCard.cardDefine.id);
            _ui.showCommentDialog();
        }

        /// <summary>
        /// Same paging as the pool comments. The previous button is disabled on page 0 by
        /// updateCardComments.
        /// </summary>
        async void onCardDetailsCommentPageButtonClickCallback(bool next)
        {
            if (_viewingCardPool == null || _viewingCard?.cardDefine == null)
            {
                return;
            }

            _cardCommentPage += next ? 1 : -1;
            await updateCardComments(_viewingCardPool.ID, _viewingCard.cardDefine.id);
        }

        /// <summary>
        /// A single button toggles: while a download runs it cancels it, otherwise it starts a new
        /// one. startDownload's finally resets the button text.
        /// </summary>
        void onDownloadClickCallback()
        {
            if (_downloadTask != null && _downloadCts != null)
            {
                _downloadCts.Cancel();
            }
            else
            {
                _ = startDownload();
            }
        }

        /// <summary>
        /// Lists every local pool except innate ones and loads each cover image in turn. The
        /// waiting blocker is removed in finally whether or not loading succeeds.
        /// </summary>
        async void onUploadClickCallback()
        {
            if (game.network.logic.isGuest)
            {
                string title = game.lang._("提示");
                string message = game.lang._(HINT_GUEST_NOT_VALID);
                game.ui.dialog.ShowConfirm(title, message);
                return;
            }

            startWaiting();
            try
            {
                var pools = game.card.getLocalCardPoolInfos();
                _selectingUploadPools = pools.Where(p => !game.card.isInnateCardPool(p.cardPoolId)).ToArray();
                var viewDatas = new DeckListItemViewData[_selectingUploadPools.Length];
                for (int i = 0; i < viewDatas.Length; i++)
                {
                    var info = _selectingUploadPools[i];
                    var name = game.card.getCardPoolName(info);
                    viewDatas[i] = new DeckListItemViewData
                    {
                        name = name,
                        image = await game.card.loadCardPoolImage(info)
                    };
                }

                _ui.setSelectingUploadPools(viewDatas);
                _ui.setSelectUploadPoolPanelVisible(true);
            }
            finally
            {
                stopWaiting();
            }
        }

        /// <summary>
        /// Closing the selection forgets both the list and any pool chosen from it.
        /// </summary>
        void onClickSelectUploadPoolCloseButtonCallback()
        {
            _uploadingPoolId = 0;
            _selectingUploadPools = null;
            _ui.setSelectUploadPoolPanelVisible(false);
        }

        /// <summary>
        /// The version shown is the pool's editTime. Each dependency row is red when its local copy
        /// cannot be loaded, yellow when the local copy's editTime is newer than the version
        /// recorded in the dependency (local 12 against recorded 10), and plain otherwise.
        /// Dependency versions are editTime values too.
        /// </summary>
        async void onClickSelectUploadPoolItemCallback(int index)
        {
            startWaiting();
            try
            {
                var info = _selectingUploadPools[index];
                _uploadingPoolId = info.cardPoolId;
                var (_, pool) = await game.card.getOrLoadCardPool(info);
                var cardCount = pool.cardDefineList.Count;
                var version = info.editTime;
                var viewData = new DeckListItemViewData
                {
                    image = await game.card.loadCardPoolImage(info),
                    name = game.card.getCardPoolName(info),
                };
                var dependencies = info.dependencyRefs;
                string depName;
                if (dependencies != null && dependencies.Length > 0)
                {
                    var dependencyNames = new string[dependencies.Length];
                    for (int i = 0; i < dependencies.Length; i++)
                    {
                        var dep = dependencies[i];
                        // Resolves the dependency to whatever version is installed locally, not
                        // the exact version that was recorded.
                        var localRef = game.card.getLocalCardPoolReference(dep.cardPoolId);
                        var (depInfo, _) = await game.card.getOrLoadCardPool(localRef);
                        if (depInfo == null)
                        {
                            var unknownName = game.lang._("未知卡池");
                            dependencyNames[i] = $"<color=red>{game.lang._("·{0}（版本{1}）", unknownName, dep.version)}</color>";
                        }
                        else if (depInfo.editTime > dep.version)
                        {
                            dependencyNames[i] = $"<color=yellow>{game.lang._("·{0}（版本{1}）", game.card.getCardPoolName(depInfo), dep.version)}</color>";
                        }
                        else
                        {
                            dependencyNames[i] = $"{game.lang._("·{0}（版本{1}）", game.card.getCardPoolName(depInfo), dep.version)}";
                        }
                    }
                    depName = string.Join("\n", dependencyNames);
                }
                else
                {
                    // With no dependencies, the localized "none" text is shown instead of an empty
                    // list.
                    depName = game.lang._("无");
                }

                _ui.setUploadingPool(viewData, cardCount, version, depName);
                _ui.setSelectUploadPoolPanelVisible(false);
                _ui.setUploadPoolPanelVisible(true);
            }
            catch (Exception e)
            {
                string dialogTitle = game.lang._("错误");
                string message = game.lang._(ERROR_UPLOADING_CARDPOOL, e.Message);
                Debug.LogError($"选择上传卡池时出现错误：{e}");
                onExceptionDialog(e, dialogTitle, message);
            }
            finally
            {
                stopWaiting();
            }
        }

        /// <summary>
        /// Fetches the workshop rules text from the server each time the button is clicked. Errors
        /// go through onExceptionDialog, so an unauthorized session leaves the screen.
        /// </summary>
        async void onClickWorkshopRuleViewButtonCallback()
        {
            try
            {
                startWaiting();
                var str = await game.network.getWorkshopEULA();
                _ui.showWorkshopRule(str);
            }
            catch (Exception e)
            {
                string dialogTitle = game.lang._("错误");
                onExceptionDialog(e, dialogTitle, e.Message);
            }
            finally
            {
                stopWaiting();
            }
        }


        /// <summary>
        /// Going back from the upload form reopens the selection panel; _uploadingPoolId keeps its
        /// value.
        /// </summary>
        void onClickUploadCloseButtonCallback()
        {
            _ui.setUploadPoolPanelVisible(false);
            _ui.setSelectUploadPoolPanelVisible(true);
        }

        /// <summary>
        /// The do/while(false) lets each failed check break straight to the end. A break inside the
        /// try still runs finally, so the waiting blocker is removed, but updatePage is skipped. A
        /// finished or thrown upload falls through to updatePage, so the user's list shows the new
        /// state.
        /// </summary>
        async void onClickUploadConfirmButtonCallback(string desc, bool agreed)
        {
            do
            {
                if (!agreed)
                {
                    string title = game.lang._("提示");
                    string message = game.lang._(HINT_AGREE_RULE_FIRST);
                    game.ui.dialog.ShowConfirm(title, message);
                    break;
                }
                if (string.IsNullOrEmpty(desc))
                {
                    string title = game.lang._("提示");
                    string message = game.lang._(HINT_INPUT_DESCRIPTION);
                    game.ui.dialog.ShowConfirm(title, message);
                    break;
                }
                // Passing true shows a progress bar, which startUploadCardPool fills through
                // setWaitingText and setWaitingProgress.
                startWaiting(true);
                try
                {
                    // An empty or null reason means the dependency checks passed.
                    string reason = await validateCardPoolUpload();
                    if (!string.IsNullOrEmpty(reason))
                    {
                        string dialogTitle = game.lang._("错误");
                        game.ui.dialog.ShowConfirm(dialogTitle, reason);
                        break;
                    }

                    await startUploadCardPool(desc);
                    _ui.setUploadPoolPanelVisible(false);
                    _ui.setSelectUploadPoolPanelVisible(false);
                }
                catch (Exception e)
                {
                    string dialogTitle = game.lang._("错误");
                    string message = game.lang._(ERROR_UPLOADING_CARDPOOL, e.Message);
                    Debug.LogError($"上传卡池时出现错误：{e}");
                    onExceptionDialog(e, dialogTitle, message);
                }
                finally
                {
                    stopWaiting();
                }
                await updatePage();
            }
            while (false);
        }

        /// <summary>
        /// Shows the loading page while details and comments load. If either step throws, the
        /// dialog is shown and the view goes back to pool details, which clears _viewingCard.
        /// </summary>
        async void onCardPreviewItemClickCallback(CardDefine cardDefine)
        {
            try
            {
                _ui.setWorkshopPage(WorkshopPage.Loading);
                // The card and its comment page are set before loading, so the comment page
                // buttons act on this card from the start.
                _viewingCard = new CardDetailsData(this, cardDefine);
                _cardCommentPage = 0;
                await updateCardDetails(_viewingCardPool, _viewingCard);
                await updateCardComments(_viewingCardPool.ID, cardDefine.id);
                _ui.setWorkshopPage(WorkshopPage.CardDetails);
                _ui.setCardDetailsPage(CardDetailPage.Card);
            }
            catch (Exception e)
            {
                string dialogTitle = game.lang._("错误");
                string message = game.lang._(ERROR_PREVIEWING_CARD, e.Message);
                Debug.LogError($"预览卡牌时出现错误：{e}");
                onExceptionDialog(e, dialogTitle, message);
                quitFromCardDetails();
            }
        }

        void onCommentDialogCloseCallback()
        {
            _commentSource = null;
            _ui.hideCommentDialog();
        }

        /// <summary>
        /// A failed submit leaves the dialog open with the text still in it. On success, the list
        /// of whichever target the source points to is reloaded behind the blocker, and then the
        /// dialog closes. The positive flag is not used.
        /// </summary>
        async void onSubmitCommentCallback(string comment, bool positive)
        {
            if (_commentSource == null)
            {
                return;
            }

            if (await _commentSource.submit(comment))
            {
                scene.waitingBlocker.addWaitingTask(WaitingTask.LoadWorkshop);
                await _commentSource.updateComments();
                scene.waitingBlocker.removeWaitingTask(WaitingTask.LoadWorkshop);
                _commentSource = null;
                _ui.hideCommentDialog();
            }
        }

        #region Operations

        /// <summary>
        /// Returns null when the chosen pool can be uploaded, else a localized reason. Each
        /// non-innate dependency must exist locally and must not be older than the local copy.
        /// Missing or outdated ones stop the check at once. A dependency that has no workshop
        /// record, or whose state is anything but Pass or Updated, is collected. With 7 collected,
        /// the message names the first 5, joined by commas and wrapped in the "{0}..." template.
        /// </summary>
        async Task<string> validateCardPoolUpload()
        {
            var info = game.card.getLocalCardPoolInfo(_uploadingPoolId);

            if (info != null && info.dependencyRefs != null)
            {
                var dependencyRefsToVerify = info.dependencyRefs.Where(dep => !game.card.isInnateCardPool(dep));
                var notUploadedDependencies = new List<CardPoolReference>();
                foreach (var dep in dependencyRefsToVerify)
                {
                    var localPoolRef = game.card.getLocalCardPoolReference(dep.cardPoolId);
                    if (!game.card.isLocalCardPoolRefExists(localPoolRef))
                    {
                        return game.lang._(ERROR_UPLOADING_CARDPOOL_HAS_MISSING_DEPENDENCY);
                    }
                    // A recorded version below the local one means the pool was built against an
                    // older copy than the one installed now.
                    if (dep.version < localPoolRef.CardPoolVersion)
                    {
                        return game.lang._(ERROR_UPLOADING_CARDPOOL_HAS_OUTDATED_DEPENDENCY);
                    }
                    var workshopInfo = await getWorkshopCardPoolInfo(dep);
                    if (workshopInfo == null)
                    {
                        notUploadedDependencies.Add(dep);
                    }
                    else
                    {
                        switch (workshopInfo.State)
                        {
                            case NitoriNetwork.Common.WorkshopCardPoolState.Pass:
                            case NitoriNetwork.Common.WorkshopCardPoolState.Updated:
                                break;
                            default:
                                notUploadedDependencies.Add(dep);
                                break;
                        }
                    }
                }
                if (notUploadedDependencies.Count > 0)
                {
                    var notUploadedDependencyNames = string.Join(',', notUploadedDependencies.Take(5).Select(dep =>
                    {
                        var notUploadedDependency = game.card.getCardPoolInfo(dep);
                        return game.card.getCardPoolName(notUploadedDependency);
                    }));
                    notUploadedDependencyNames = notUploadedDependencies.Count > 5 ? game.lang._("{0}...", notUploadedDependencyNames) : notUploadedDependencyNames;
                    return game.lang._(ERROR_UPLOADING_CARDPOOL_HAS_NOT_UPLOADED_DEPENDENCY, notUploadedDependencyNames);
                }
            }

            return null;
        }

        /// <summary>
        /// Pools whose format versionNumber is below 5 are rejected by throwing, and the caller
        /// shows the message. With no workshop record, the file is uploaded and the server's list
        /// of pending resources is used. A record still in PendingResource resumes with the list
        /// the server keeps. Any other state means this version is already there, and the user is
        /// only told so.
        /// </summary>
        async Task startUploadCardPool(string desc)
        {
            setWaitingText(game.lang._(UPLOAD_PROGRESS_UPLOADING_POOL_FILE));
            setWaitingProgress(0);

            var info = game.card.getLocalCardPoolInfo(_uploadingPoolId);
            if (info.versionNumber < 5)
            {
                throw new FormatException(game.lang._(ERROR_CARD_POOL_VERSION_OUTDATED));
            }
            var workshopInfo = await getWorkshopCardPoolInfo(info);
            string[] pendingResources;
            if (workshopInfo == null)
            {
                pendingResources = await uploadCardPoolFile(info, desc);
            }
            else if (workshopInfo.State == NitoriNetwork.Common.WorkshopCardPoolState.PendingResource)
            {
                pendingResources = workshopInfo.PendingResources;
            }
            else
            {
                string title = game.lang._("提示");
                string message = game.lang._(HINT_CARD_POOL_ALREADY_UPLOADED);
                game.ui.dialog.ShowConfirm(title, message);
                return;
            }

            // Resource uploads start with the bar at the file share (0.25).
            setWaitingText(game.lang._(UPLOAD_PROGRESS_UPLOADING_RESOURCES));
            setWaitingProgress(cardPoolFileProgress);
            var failedResources = await uploadCardPoolResources(info, pendingResources);
            // Only resources with no local match come back as failures. An exception from a
            // network upload propagates to the confirm handler instead.
            if (failedResources.Length > 0)
            {
                string title = game.lang._("错误");
                string message = game.lang._(HINT_UPLOAD_RESOURCE_FAILED, failedResources.Length);
                game.ui.dialog.ShowConfirm(title, message);
                Debug.LogError("上传卡池资源失败：\n" + string.Join(",\n", failedResources));
                return;
            }

            string title2 = game.lang._("提示");
            string message2 = game.lang._(HINT_UPLOAD_CARDPOOL_SUCCESS);
            game.ui.dialog.ShowConfirm(title2, message2);
        }

        /// <summary>
        /// The pool file is compressed before sending. The server replies with the IDs of the
        /// resources it still needs.
        /// </summary>
        async Task<string[]> uploadCardPoolFile(ICardPoolReference poolRef, string desc)
        {
            var poolPath = game.card.getCardPoolPath(poolRef);
            var bytes = TouhouCardEngine.Compression.compress(await game.fileManager.readBinaryFile(poolPath));
            return await game.network.uploadWorkshopCardPool(desc, bytes);
        }

        /// <summary>
        /// Each server ID is matched against the first local resource path that starts with it. The
        /// denominator counts every requested entry, including empty or unmatched ones; with 4
        /// entries and 2 uploaded, progress is 0.25 + 0.75 * 0.5 = 0.625. A null list means nothing
        /// is pending.
        /// </summary>
        async Task<string[]> uploadCardPoolResources(CardPoolInfo poolInfo, string[] resources)
        {
            if (resources == null)
            {
                return Array.Empty<string>();
            }

            var (_, pool) = await game.card.getOrLoadCardPool(poolInfo);
            var cardPoolResources = Game.CardManager.getCardPoolResources(poolInfo, pool);

            var totalResources = resources.Length;
            var uploadedResources = 0;
            var notFoundResources = new List<string>();
            foreach (var res in resources)
            {
                if (string.IsNullOrEmpty(res))
                {
                    continue;
                }
                var (resType, resPath) = cardPoolResources.FirstOrDefault(r => r.Item2.StartsWith(res));
                if (string.IsNullOrEmpty(resPath))
                {
                    notFoundResources.Add(res);
                    continue;
                }
                var path = game.card.getFullResourcePath(poolInfo, resType, resPath);
                // The extension is sent without its leading dot ("png", not ".png").
                var extension = Path.GetExtension(resPath).TrimStart('.');
                var bytes = await game.card.loadResourceBytes(resType, path);
                await game.network.uploadWorkshopResource(extension, res, bytes);
                uploadedResources += 1;
                setWaitingProgress(cardPoolFileProgress + cardPoolResourceProgress * (uploadedResources / (float)totalResources));
            }
            return notFoundResources.ToArray();
        }

        /// <summary>
        /// A null reference gives null directly, the same result as "not on the workshop".
        /// </summary>
        Task<NitoriNetwork.Common.WorkshopCardPoolInfo> getWorkshopCardPoolInfo(ICardPoolReference poolRef)
        {
            if (poolRef == null)
            {
                return Task.FromResult<NitoriNetwork.Common.WorkshopCardPoolInfo>(null);
            }
            return getWorkshopCardPoolInfo(poolRef.CardPoolID, poolRef.CardPoolVersion);
        }

        /// <summary>
        /// Any exception from the lookup is logged and treated as "not found". Only successful
        /// results are cached, so a failed lookup is retried on the next call.
        /// </summary>
        async Task<NitoriNetwork.Common.WorkshopCardPoolInfo> getWorkshopCardPoolInfo(long id, int version)
        {
            var cacheKey = $"{id}_{version}";
            if (_cardPoolCacheDict.TryGetValue(cacheKey, out var value))
            {
                return value;
            }
            try
            {
                var pool = await game.network.getWorkshopCardPool(id, version);
                _cardPoolCacheDict.Add(cacheKey, pool);
                return pool;
            }
            catch (Exception e)
            {
                Debug.Log($"未找到创意工坊卡池{id}的{version}版本：{e}");
            }
            return null;
        }

        /// <summary>
        /// A null or empty ID gives a null sprite. When the cover is not cached, it is fetched as
        /// png and then as jpg if png fails, saved to the cache and parsed. If both fail, the error
        /// is logged, the second existence check still finds no file, and the default sprite is
        /// returned.
        /// </summary>
        async Task<Sprite> loadCardPoolCoverImage(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            var cache = game.cache;
            if (!cache.FileExists(ResourceType.CoverImage, id))
            {
                try
                {
                    byte[] bytes;
                    try
                    {
                        bytes = await game.network.getWorkshopResource("png", id);
                    }
                    catch (Exception)
                    {
                        bytes = await game.network.getWorkshopResource("jpg", id);
                    }
                    await cache.SaveCache(ResourceType.CoverImage, id, bytes);
                    return game.card.parseResource<Sprite>(ResourceType.CoverImage, bytes);
                }
                catch (Exception e)
                {
                    Debug.Log($"未找到缓存中的卡池封面{id}：{e}");
                }
            }

            if (!cache.FileExists(ResourceType.CoverImage, id))
            {
                return game.card.getDefaultSprite();
            }
            var bytes2 = await cache.ReadCache(ResourceType.CoverImage, id);
            return game.card.parseResource<Sprite>(ResourceType.CoverImage, bytes2);
        }
        /// <summary>
        /// Checks come in order: refetch the pool's info, reject a deleted pool, collect its
        /// transitive non-deleted dependencies, and reject versions that conflict with installed
        /// pools. Only then does the view switch to this pool and cache the whole group. The
        /// download button is updated while the caching task exists, so it stays disabled until
        /// caching ends and the details have been rendered.
        /// </summary>
        async Task viewCardPool(NitoriNetwork.Common.WorkshopCardPoolInfo coverInfo)
        {
            try
            {
                var workshopInfo = await getWorkshopCardPoolInfo(coverInfo.ID, (int)coverInfo.Version);
                if (!canOpenCardPoolPreview(workshopInfo, out var reason))
                {
                    string str = game.lang._("错误");
                    game.ui.dialog.ShowConfirm(str, reason);
                    return;
                }

                // Deleted dependencies are left out of both the conflict check and the preview
                // caching.
                var allDependencies = (await getDownloadPoolAllDependencies(workshopInfo)).Where(d => d.State != NitoriNetwork.Common.WorkshopCardPoolState.Deleted);
                reason = validateCardPoolDependenciesDownload(workshopInfo, allDependencies);
                if (!string.IsNullOrEmpty(reason))
                {
                    string str = game.lang._("错误");
                    game.ui.dialog.ShowConfirm(str, reason);
                    return;
                }

                _cardPoolCommentPage = 0;
                _viewingCardPool = workshopInfo;
                _ui.setWorkshopPage(WorkshopPage.Loading);
                _previewCacheCts = new CancellationTokenSource();
                // The viewed pool is appended last, so its dependencies are cached before it.
                _previewCacheTask = previewCacheCardPoolGroup(allDependencies.Append(workshopInfo), _previewCacheCts.Token);
                updateDownloadButton();
                await _previewCacheTask;
                clearPreviewCaching();
                await updateCardPoolDetails(workshopInfo);
                await updateCardPoolComments(workshopInfo.ID);
                updateDownloadButton();
                _ui.setWorkshopPage(WorkshopPage.CardPoolDetails);
                _ui.setCardPoolDetailsPage(CardPoolDetailPage.Info);
            }
            catch (OperationCanceledException)
            {
                Debug.Log("预览卡池任务被取消。");
            }
            catch (Exception e)
            {
                string dialogTitle = game.lang._("错误");
                string message = game.lang._(ERROR_PREVIEWING_CARDPOOL, e.Message);
                Debug.LogError($"预览卡池时出现错误：{e}");
                onExceptionDialog(e, dialogTitle, message);
                quitFromCardPool();
                return;
            }
        }

        /// <summary>
        /// Clears the viewed pool before cancelling, so that the button update sees nothing being
        /// viewed.
        /// </summary>
        private void quitFromCardPool()
        {
            _viewingCardPool = null;
            _ui.setWorkshopPage(WorkshopPage.Browse);
            cancelPreviewCaching();
            updateDownloadButton();
        }


        /// <summary>
        /// Renders the header, metadata, the author-only state and reviews, then the card list
        /// sorted by cost and then by id. The state label is shown only when the browsed user
        /// matches the signed-in user; _viewingUser is compared, not the pool's Author. Reviews are
        /// fetched only for that user's rejected pools.
        /// </summary>
        async Task updateCardPoolDetails(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
        {
            var viewData = await getCardPoolHeaderViewData(workshopInfo);

            // CreatedAt is Unix seconds, moved to local time by adding the local UTC offset. With
            // CreatedAt 0 and a +8h offset, this gives 1970-01-01 08:00.
            DateTime dateTime = DateTime.UnixEpoch.AddSeconds(workshopInfo.CreatedAt);
            dateTime += TimeZoneInfo.Local.GetUtcOffset(dateTime);
            string dateTimeStr = game.lang._(DATETIME_TEMPLATE, dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute);

            string dependenciesStr = await getWorkshopCardPoolDependenciesName(workshopInfo);

            var rating = await game.network.getCardPoolRating(workshopInfo.ID);
            var detailsViewData = new WorkshopCardPoolDetailsViewData
            {
                creator = getUserName((int)workshopInfo.Author),
                creationTime = dateTimeStr,
                cardCount = workshopInfo.CardCount.ToString(),
                description = string.IsNullOrEmpty(workshopInfo.Description) ? game.lang._(NO_DESCRIPTION_PROVIDED) : workshopInfo.Description,
                version = workshopInfo.Version.ToString(),
                positiveRating = rating?.GoodCount.ToString(),
                negativeRating = rating?.BadCount.ToString(),
                dependencies = dependenciesStr,
            };
            _ui.setCardPoolDetails(viewData, detailsViewData);

            var userInfo = game.network.logic.UserInfo;
            if (userInfo != null)
            {
                bool isAuthor = _viewingUser == userInfo.UID;
                bool isRejected = isAuthor && workshopInfo.State == NitoriNetwork.Common.WorkshopCardPoolState.NotPass;
                _ui.setCardPoolDetailsStateVisible(isAuthor);
                _ui.setReviewsVisible(isRejected);
                if (isAuthor)
                {
                    var color = getStateColor(workshopInfo.State);
                    var state = getStateText(workshopInfo.State);
                    _ui.setCardPoolDetailsState(color, state);

                }
                if (isRejected)
                {
                    var reviews = await game.network.getWorkshopCardPoolReviews(workshopInfo.ID, (int)workshopInfo.Version);
                    var text = getReviewsText(reviews);
                    _ui.setReviewsText(text);
                }
            }

            var poolRef = new CardPoolReference(workshopInfo.ID, (int)workshopInfo.Version);
            var (_, pool) = await game.card.getOrLoadCardPool(poolRef);
            if (pool != null)
            {
                _cardPreviewList.updateCards(pool.cardDefineList.OrderBy((d) => d.getCost()).ThenBy((d) => d.id));
            }
        }

        /// <summary>
        /// One line per dependency. Innate pools are named from local data. Workshop pools are
        /// looked up at the recorded version, and deleted ones are greyed and struck through. Null
        /// entries and failed lookups become a red unknown-pool line, so the line count always
        /// equals the dependency count.
        /// </summary>
        async Task<string> getWorkshopCardPoolDependenciesName(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
        {
            if (workshopInfo.Dependencies == null || workshopInfo.Dependencies.Length == 0)
            {
                return game.lang._("无");
            }
            var dependencyNames = new List<string>();
            foreach (var dep in workshopInfo.Dependencies)
            {
                if (dep != null)
                {
                    if (game.card.isInnateCardPool(dep.ID))
                    {
                        var innateInfo = game.card.getLocalCardPoolInfo(dep.ID);
                        dependencyNames.Add(game.lang._("·{0}（版本{1}）", game.card.getCardPoolName(innateInfo), dep.Version));
                        continue;
                    }
                    var workshopDep = await getWorkshopCardPoolInfo(dep.ID, dep.Version);
                    if (workshopDep != null)
                    {
                        var name = game.lang._("·{0}（版本{1}）", workshopDep.Name, dep.Version);
                        if (workshopDep.State == NitoriNetwork.Common.WorkshopCardPoolState.Deleted)
                        {
                            name = $"<color=grey><s>{name}</s></color>";
                        }
                        dependencyNames.Add(name);
                        continue;
                    }
                }

                dependencyNames.Add($"<color=red>{game.lang._("未知卡池")}</color>");
            }
            return string.Join('\n', dependencyNames);
        }

        /// <summary>
        /// Download is clickable while a download runs (so it can be cancelled), or when a
        /// non-deleted pool is viewed and no preview caching is pending. The button shows as
        /// download rather than upload whenever a pool is viewed or a download runs.
        /// </summary>
        private void updateDownloadButton()
        {
            bool viewingPool = _viewingCardPool != null;
            bool downloading = _downloadTask != null;
            bool canStartDownload = viewingPool && _viewingCardPool.State != NitoriNetwork.Common.WorkshopCardPoolState.Deleted && _previewCacheTask == null;
            bool interactable = downloading || canStartDownload;
            _ui.switchUploadOrDownloadButton(downloading || viewingPool);
            _ui.setDownloadButtonInteractable(interactable);
        }

        /// <summary>
        /// Offset-based paging: page 2 with 20 per page requests 20 comments from offset 40.
        /// </summary>
        async Task<WorkshopCommentViewData[]> getCardPoolCommentsViewData(long cardPoolId)
        {
            var comments = await game.network.getWorkshopCardPoolComments(cardPoolId, _cardPoolCommentPage * _cardPoolCommentPerPage, _cardPoolCommentPerPage);
            return comments.Select(c => getCardPoolCommentViewData(c)).ToArray();
        }

        /// <summary>
        /// The page label is set and both page buttons are locked before the request. Afterwards,
        /// previous is enabled after page 0, and next is enabled when a full page came back. On
        /// error, an empty list is shown with the error flag and both buttons stay disabled.
        /// </summary>
        async Task updateCardPoolComments(long cardPoolId)
        {
            bool commentsError = false;
            WorkshopCommentViewData[] viewDatas;
            try
            {
                _ui.setCardPoolCommentPageText(game.lang._("第{0}页", _cardPoolCommentPage + 1));
                _ui.setCardPoolCommentPageButtonInteractable(false, false);
                viewDatas = await getCardPoolCommentsViewData(cardPoolId);
                _ui.setCardPoolCommentPageButtonInteractable(_cardPoolCommentPage > 0, viewDatas.Length >= _cardPoolCommentPerPage);
            }
            catch (Exception e)
            {
                viewDatas = Array.Empty<WorkshopCommentViewData>();
                commentsError = true;
                _ui.setCardPoolCommentPageButtonInteractable(false, false);
                Debug.LogErrorFormat("加载卡池评论时出现错误：{0}", e);
            }
            _ui.setCardPoolComments(viewDatas, commentsError);
        }

        /// <summary>
        /// The creator name is resolved synchronously from the pool's Author before the card view
        /// data is built.
        /// </summary>
        async Task updateCardDetails(NitoriNetwork.Common.WorkshopCardPoolInfo poolInfo, CardDetailsData cardDetails)
        {
            var creator = getUserName((int)poolInfo.Author);
            _ui.setCardDetails(await cardDetails.getViewData(poolInfo, creator));
        }

        /// <summary>
        /// Leaves card details for pool details; the viewed pool is kept.
        /// </summary>
        private void quitFromCardDetails()
        {
            _viewingCard = null;
            _ui.setWorkshopPage(WorkshopPage.CardPoolDetails);
        }

        async Task<WorkshopCommentViewData[]> getCardCommentsViewData(long cardPoolId, int cardId)
        {
            var comments = await game.network.getWorkshopCardComments(cardPoolId, cardId, _cardCommentPage * _cardCommentPerPage, _cardCommentPerPage);
            return comments.Select(c => getCardCommentViewData(c)).ToArray();
        }

        /// <summary>
        /// Works the same way as updateCardPoolComments, using the card page and page size.
        /// </summary>
        async Task updateCardComments(long cardPoolId, int cardId)
        {
            bool commentsError = false;
            WorkshopCommentViewData[] viewDatas;
            try
            {
                _ui.setCardCommentPageText(game.lang._("第{0}页", _cardCommentPage + 1));
                _ui.setCardCommentPageButtonInteractable(false, false);
                viewDatas = await getCardCommentsViewData(cardPoolId, cardId);
                _ui.setCardCommentPageButtonInteractable(_cardCommentPage > 0, viewDatas.Length >= _cardCommentPerPage);
            }
            catch (Exception e)
            {
                viewDatas = Array.Empty<WorkshopCommentViewData>();
                commentsError = true;
                _ui.setCardCommentPageButtonInteractable(false, false);
                Debug.LogErrorFormat("加载卡牌评论时出现错误：{0}", e);
            }
            _ui.setCardComments(viewDatas, commentsError);
        }
        /// <summary>
        /// Only a deleted pool cannot be previewed.
        /// </summary>
        private bool canOpenCardPoolPreview(NitoriNetwork.Common.WorkshopCardPoolInfo poolInfo, out string errorMessage)
        {
            if (poolInfo.State == NitoriNetwork.Common.WorkshopCardPoolState.Deleted)
            {
                errorMessage = game.lang._(ERROR_DOWNLOAD_DELETED_CARDPOOL);
                return false;
            }

            errorMessage = null;
            return true;
        }
        /// <summary>
        /// Drops the references without cancelling; viewCardPool calls it once caching has
        /// completed.
        /// </summary>
        private void clearPreviewCaching()
        {
            _previewCacheTask = null;
            _previewCacheCts = null;
        }
        /// <summary>
        /// Signals the running preview task to stop before dropping the references. The task then
        /// fails with OperationCanceledException at its next token check.
        /// </summary>
        private void cancelPreviewCaching()
        {
            if (_previewCacheCts != null)
            {
                _previewCacheCts.Cancel();
                clearPreviewCaching();
            }
        }

        /// <summary>
        /// Pools are cached one after another, and the token is checked after each one.
        /// </summary>
        async Task previewCacheCardPoolGroup(IEnumerable<NitoriNetwork.Common.WorkshopCardPoolInfo> workshopInfos, CancellationToken token)
        {
            foreach (var workshopInfo in workshopInfos)
            {
                await previewCacheCardPool(workshopInfo, token);
                token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// The file must be in the cache before its resources, because resource paths come from the
        /// parsed pool.
        /// </summary>
        async Task previewCacheCardPool(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo, CancellationToken token)
        {
            var (poolInfo, cardPool) = await previewCacheCardPoolFile(workshopInfo);
            token.ThrowIfCancellationRequested();
            await previewCacheCardPoolResources(workshopInfo, poolInfo, cardPool, token);
        }

        /// <summary>
        /// A cached pool is loaded and fixed in place. Otherwise the content is downloaded,
        /// decompressed if it is compressed, parsed and fixed, and the fixed form is serialized
        /// into the cache so that later loads read it already fixed. Then loadCachedCardPool is
        /// called to load it from the cache.
        /// </summary>
        async Task<(CardPoolInfo, CardPool)> previewCacheCardPoolFile(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
        {
            var resType = ResourceType.CardPool;
            var poolRef = new CardPoolReference(workshopInfo.ID, (int)workshopInfo.Version);
            var resId = CardPoolReference.GetResourceID(workshopInfo.ID, (int)workshopInfo.Version);
            if (game.cache.FileExists(resType, resId))
            {
                var (poolInfo, cardPool) = await game.card.loadCachedCardPool(workshopInfo.ID, (int)workshopInfo.Version);
                await game.card.fixCardPool(poolInfo, cardPool);
                return (poolInfo, cardPool);
            }
            else
            {
                var bytes = TouhouCardEngine.Compression.tryDecompress(await game.network.getWorkshopResource("cardpool", workshopInfo.ContentID));
                if (!game.card.tryParseCardPoolBytes(bytes, out var poolInfo, out var cardPool))
                {
                    // Bytes that cannot be parsed stop the whole preview, and viewCardPool shows
                    // its error dialog.
                    throw new System.FormatException("创意工坊卡池文件格式不正确");
                }
                await game.card.fixCardPool(poolInfo, cardPool);
                var realResBytes = game.card.serializeCardPool(poolInfo, cardPool);
                await game.cache.SaveCache(resType, resId, realResBytes);
                await game.card.loadCachedCardPool(workshopInfo.ID, (int)workshopInfo.Version);
                return (poolInfo, cardPool);
            }
        }

        /// <summary>
        /// The cover ID is put in front of the workshop's resource list. Each ID is matched by path
        /// prefix against the pool's own resources, and only matched IDs not already cached are
        /// fetched. The token is checked after each download.
        /// </summary>
        async Task previewCacheCardPoolResources(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo, CardPoolInfo poolInfo, CardPool cardPool, CancellationToken token)
        {
            var poolResources = Game.CardManager.getCardPoolResources(poolInfo, cardPool);

            var resources = workshopInfo.Resources.Prepend(workshopInfo.CoverImage);
            foreach (var resId in resources)
            {
                if (string.IsNullOrEmpty(resId))
                {
                    continue;
                }
                var (resType, resPath) = poolResources.FirstOrDefault(r => r.Item2.StartsWith(resId));
                if (!string.IsNullOrEmpty(resPath) && !game.cache.FileExists(resType, resId))
                {
                    var extension = Path.GetExtension(resPath).TrimStart('.');
                    var bytes = await game.network.getWorkshopResource(extension, resId);
                    await game.cache.SaveCache(resType, resId, bytes);
                    token.ThrowIfCancellationRequested();
                }
            }
        }

        /// <summary>
        /// Returns a reason when the pool is deleted or a local pool with the same ID already
        /// exists; returns null otherwise.
        /// </summary>
        string validateCardPoolDownload(NitoriNetwork.Common.WorkshopCardPoolInfo poolInfo)
        {
            if (poolInfo.State == NitoriNetwork.Common.WorkshopCardPoolState.Deleted)
            {
                return game.lang._(ERROR_DOWNLOAD_DELETED_CARDPOOL);
            }
            var localPool = game.card.getLocalCardPoolInfo(poolInfo.ID);
            if (localPool != null)
            {
                return game.lang._(ERROR_DOWNLOADING_CARDPOOL_ALREADY_EXISTS);
            }

            return null;
        }
        /// <summary>
        /// A dependency conflicts when a local pool with its ID is installed at another version;
        /// dependencies that are not installed pass. The query is deferred, so each Count() runs
        /// the lookups again. As in the upload check, at most 5 names are listed, with the "{0}..."
        /// template added when there are more.
        /// </summary>
        string validateCardPoolDependenciesDownload(NitoriNetwork.Common.WorkshopCardPoolInfo poolInfo, IEnumerable<NitoriNetwork.Common.WorkshopCardPoolInfo> dependencies)
        {
            var conflictedDependencies = dependencies.Where(dep =>
            {
                if (dep == null)
                {
                    return false;
                }
                var localDep = game.card.getLocalCardPoolReference(dep.ID);
                if (localDep == null)
                {
                    return false;
                }
                return localDep.CardPoolVersion != dep.Version;
            });
            if (conflictedDependencies.Count() > 0)
            {
                var conflictedDependencyNames = string.Join(',', conflictedDependencies.Take(5).Select(dep => dep.Name));
                conflictedDependencyNames = conflictedDependencies.Count() > 5 ? game.lang._("{0}...", conflictedDependencyNames) : conflictedDependencyNames;
                return game.lang._(ERROR_DOWNLOADING_CARDPOOL_DEPENDENCY_CONFLICT, conflictedDependencyNames);
            }
            return null;
        }

        /// <summary>
        /// Validates the viewed pool and its dependency group, then downloads the viewed pool first
        /// and its dependencies after it. Cancellation and errors both remove the files written so
        /// far. finally resets every piece of download state and the button, so a new download can
        /// start cleanly.
        /// </summary>
        async Task startDownload()
        {
            try
            {
                string reason = validateCardPoolDownload(_viewingCardPool);
                if (!string.IsNullOrEmpty(reason))
                {
                    string str = game.lang._("错误");
                    game.ui.dialog.ShowConfirm(str, reason);
                    return;
                }
                var downloadDependencies = (await getDownloadPoolAllDependencies(_viewingCardPool)).Where(d => d.State != NitoriNetwork.Common.WorkshopCardPoolState.Deleted);
                reason = validateCardPoolDependenciesDownload(_viewingCardPool, downloadDependencies);
                if (!string.IsNullOrEmpty(reason))
                {
                    string str = game.lang._("错误");
                    game.ui.dialog.ShowConfirm(str, reason);
                    return;
                }

                // Prepend puts the viewed pool first, so the progress bar restarts for it before
                // the dependencies.
                var workshopInfos = downloadDependencies.Prepend(_viewingCardPool);

                _downloadingCardPools.Clear();
                // The group's IDs are recorded before the task starts, so deleting any of them is
                // blocked for the whole download.
                _downloadingCardPools.AddRange(workshopInfos.Select((d) => d.ID));
                _downloadCts = new CancellationTokenSource();
                // The token source must exist before downloadPoolGroup is called, because the
                // group and each pool read _downloadCts.Token when they start.
                _downloadTask = downloadPoolGroup(workshopInfos);
                _ui.setDownloadButtonText(game.lang._(BUTTON_TEXT_CANCEL_DOWNLOADING));
                updateDownloadButton();
                await _downloadTask;
                _ui.showHintMessage(game.lang._(CARD_POOL_DOWNLOADED));
            }
            catch (OperationCanceledException)
            {
                Debug.Log("下载任务被取消。");
                deleteDownloadedFiles();
            }
            catch (Exception e)
            {
                string dialogTitle = game.lang._("错误");
                string message = game.lang._(ERROR_DOWNLOADING_CARDPOOL, e.Message);
                Debug.LogError(string.Format(ERROR_DOWNLOADING_CARDPOOL, e));
                deleteDownloadedFiles();
                onExceptionDialog(e, dialogTitle, message);
            }
            finally
            {
                _downloadTask = null;
                _downloadCts = null;
                _downloadingCardPools.Clear();
                _downloadedCardPools.Clear();
                _downloadedResources.Clear();
                _ui.setDownloadButtonText(game.lang._(BUTTON_TEXT_DOWNLOAD));
                _ui.setDownloadProgressVisible(false);
                _ui.setDownloadProgress(0);
                updateDownloadButton();
            }
        }

        /// <summary>
        /// Collects every transitive dependency once, in depth-first order. For A→B→C together with
        /// A→C, the result is [B, C].
        /// </summary>
        async Task<NitoriNetwork.Common.WorkshopCardPoolInfo[]> getDownloadPoolAllDependencies(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
        {
            var dependencies = new List<NitoriNetwork.Common.WorkshopCardPoolInfo>();
            await getDownloadPoolDependenciesChain(workshopInfo, dependencies);
            return dependencies.ToArray();
        }

        /// <summary>
        /// Deduplicates by ID, so the first version reached wins and a cycle stops at a pool
        /// already collected. The starting pool is not added by this method.
        /// </summary>
        async Task getDownloadPoolDependenciesChain(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo, List<NitoriNetwork.Common.WorkshopCardPoolInfo> collectedDependencies)
        {
            var dependencies = await getCardPoolDependencies(workshopInfo);
            if (dependencies == null)
            {
                return;
            }
            foreach (var dep in dependencies)
            {
                if (!collectedDependencies.Exists(p => p.ID == dep.ID))
                {
                    collectedDependencies.Add(dep);
                    await getDownloadPoolDependenciesChain(dep, collectedDependencies);
                }
            }
        }

        /// <summary>
        /// Returns null when the pool declares no dependencies. Dependencies whose lookup fails are
        /// dropped without notice.
        /// </summary>
        async Task<NitoriNetwork.Common.WorkshopCardPoolInfo[]> getCardPoolDependencies(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
        {
            if (workshopInfo.Dependencies == null)
            {
                return null;
            }
            var deps = new List<NitoriNetwork.Common.WorkshopCardPoolInfo>();
            foreach (var dep in workshopInfo.Dependencies)
            {
                var depInfo = await getWorkshopCardPoolInfo(dep.ID, dep.Version);
                if (depInfo != null)
                {
                    deps.Add(depInfo);
                }
            }
            return deps.ToArray();
        }

        /// <summary>
        /// Pools already installed locally are skipped. The token is checked only between pools and
        /// inside the resource progress callback.
        /// </summary>
        async Task downloadPoolGroup(IEnumerable<NitoriNetwork.Common.WorkshopCardPoolInfo> workshopInfos)
        {
            var token = _downloadCts.Token;
            foreach (var workshopInfo in workshopInfos)
            {
                if (game.card.getLocalCardPoolInfo(workshopInfo.ID) != null)
                {
                    continue;
                }
                await downloadPool(workshopInfo);
                token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Each pool restarts the bar at 0: the file moves it to 0.25, resources fill the rest, and
        /// it ends at 1. The progress callback also throws on cancellation, so a cancel takes
        /// effect between resources.
        /// </summary>
        async Task downloadPool(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
        {
            var token = _downloadCts.Token;
            _ui.setDownloadProgressVisible(true);
            _ui.setDownloadProgress(0);
            var (poolInfo, cardPool) = await downloadPoolFile(workshopInfo);
            _ui.setDownloadProgress(cardPoolFileProgress);
            token.ThrowIfCancellationRequested();
            await downloadPoolResources(workshopInfo, poolInfo, cardPool, (downloaded, total) =>
            {
                var downloadedRatio = downloaded / (float)total;
                _ui.setDownloadProgress(cardPoolFileProgress + cardPoolResourceProgress * downloadedRatio);
                token.ThrowIfCancellationRequested();
            });
            _ui.setDownloadProgress(1);
        }

        /// <summary>
        /// Takes the file from the preview cache when present, else downloads and parses it. It is
        /// then fixed, saved to a newly allocated local path and loaded as a local pool. The
        /// reference is recorded only after saving, so the rollback list holds only pools that were
        /// actually written.
        /// </summary>
        async Task<(CardPoolInfo, CardPool)> downloadPoolFile(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
        {
            var resType = ResourceType.CardPool;
            var resId = CardPoolReference.GetResourceID(workshopInfo.ID, (int)workshopInfo.Version);
            CardPoolInfo poolInfo;
            CardPool cardPool;
            if (game.cache.FileExists(resType, resId))
            {
                (poolInfo, cardPool) = await game.card.loadCachedCardPool(workshopInfo.ID, (int)workshopInfo.Version, true);
            }
            else
            {
                var bytes = TouhouCardEngine.Compression.tryDecompress(await game.network.getWorkshopResource("cardpool", workshopInfo.ContentID));
                if (!game.card.tryParseCardPoolBytes(bytes, out poolInfo, out cardPool))
                {
                    throw new System.FormatException("下载的创意工坊卡池文件格式不正确");
                }
            }

            await game.card.fixCardPool(poolInfo, cardPool);
            var path = game.card.allocCardPoolPathById(poolInfo);
            await game.card.saveCardPoolFileOnly(poolInfo, cardPool, path);
            await game.card.loadLocalCardPoolInfoAsync(path);
            _downloadedCardPools.Add(CardPoolReferenceHelper.ToReference(poolInfo));

            return (poolInfo, cardPool);
        }

        /// <summary>
        /// The count includes the prepended cover, so 3 resources give 4 steps. The counter
        /// advances for empty, unmatched or already-present entries too, so the ratio reaches 1 by
        /// the last step. After the cover alone, the bar shows 0.25 + 0.75 * 0.25.
        /// </summary>
        async Task downloadPoolResources(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo, CardPoolInfo poolInfo, CardPool cardPool, Action<int, int> onDownloaded = null)
        {
            var poolResources = Game.CardManager.getCardPoolResources(poolInfo, cardPool);
            int downloadedCount = 0;
            int resourceCount = workshopInfo.Resources.Count() + 1;

            var resources = workshopInfo.Resources.Prepend(workshopInfo.CoverImage);
            foreach (var resId in resources)
            {
                if (!string.IsNullOrEmpty(resId))
                {
                    var (resType, resPath) = poolResources.FirstOrDefault(r => r.Item2.StartsWith(resId));
                    if (!string.IsNullOrEmpty(resPath) && !game.card.isResourceExists(poolInfo, resType, resPath))
                    {
                        await downloadPoolResource(poolInfo, resType, resId, resPath);
                    }
                }
                downloadedCount++;
                onDownloaded?.Invoke(downloadedCount, resourceCount);
            }
        }

        /// <summary>
        /// Cached bytes from the preview are reused when present, else fetched with the extension
        /// of the matched local path. The full saved path is recorded for rollback.
        /// </summary>
        async Task downloadPoolResource(CardPoolInfo poolInfo, ResourceType resType, string resId, string resPath)
        {
            var extension = Path.GetExtension(resPath).TrimStart('.');

            byte[] bytes;
            if (game.cache.FileExists(resType, resId))
            {
                bytes = await game.cache.ReadCache(resType, resId);
            }
            else
            {
                bytes = await game.network.getWorkshopResource(extension, resId);
            }
            var path = await game.card.saveResourceBytes(poolInfo.cardPoolId, bytes, resType, resId, extension);
            _downloadedResources.Add(game.card.getFullResourcePath(poolInfo, resType, path));
        }

        /// <summary>
        /// Removes the pools first, then the resource files. Both loops share one try, so the first
        /// failure is logged and the rest of the removals are skipped.
        /// </summary>
        void deleteDownloadedFiles()
        {
            try
            {
                foreach (var poolRef in _downloadedCardPools)
                {
                    game.card.removeCardPool(poolRef);
                }
                foreach (var res in _downloadedResources)
                {
                    game.fileManager.deleteFile(res);
                }
            }
            catch (Exception e)
            {
                Debug.Log($"删除已下载卡池资源时出错：{e}");
            }
        }

        /// <summary>
        /// Deletes the viewed version on the server, then leaves the pool view and reloads the
        /// list. The waiting blocker is removed whatever the outcome.
        /// </summary>
        async Task deleteCardPool()
        {
            try
            {
                startWaiting();
                await game.network.deleteWorkshopCardPool(_viewingCardPool.ID, (int)_viewingCardPool.Version);
                quitFromCardPool();
                await updatePage();
            }
            catch (Exception e)
            {
                string dialogTitle = game.lang._("错误");
                string message = game.lang._(ERROR_DELETING_CARDPOOL, e.Message);
                Debug.LogError(string.Format(ERROR_DELETING_CARDPOOL, e));
                onExceptionDialog(e, dialogTitle, message);
            }
            finally
            {
                stopWaiting();
            }
        }


        /// <summary>
        /// For an unauthorized error, this cancels any running download, leaves for the menu,
        /// clears the user info there and shows the menu's unauthorized dialog. It returns true
        /// only in that case, so callers skip their own dialog.
        /// </summary>
        private bool checkUnauthorized(Exception e)
        {
            if (game.network.checkExceptionUnauthorized(e))
            {
                if (_downloadCts != null && !_downloadCts.IsCancellationRequested)
                {
                    _downloadCts.Cancel();
                }
                hide();
                scene.menu.display();
                scene.menu.clearUserInfo();
                scene.menu.showUnauthorizedDialog();
                return true;
            }
            return false;
        }

        /// <summary>
        /// When no message is given, the exception's own message is shown.
        /// </summary>
        private void onExceptionDialog(Exception e, string dialogTitle, string message = null)
        {
            if (!checkUnauthorized(e))
            {
                game.ui.dialog.ShowConfirm(dialogTitle, message ?? e.Message);
            }
        }


        /// <summary>
        /// Grey for pending or deleted, red for rejected, yellow for old or reviewing-old versions,
        /// and white for every other state.
        /// </summary>
        UnityEngine.Color getStateColor(NitoriNetwork.Common.WorkshopCardPoolState state)
        {
            return state switch
            {
                NitoriNetwork.Common.WorkshopCardPoolState.PendingResource => UnityEngine.Color.gray,
                NitoriNetwork.Common.WorkshopCardPoolState.NotPass => UnityEngine.Color.red,
                NitoriNetwork.Common.WorkshopCardPoolState.Updated => UnityEngine.Color.yellow,
                NitoriNetwork.Common.WorkshopCardPoolState.Deleted => UnityEngine.Color.gray,
                NitoriNetwork.Common.WorkshopCardPoolState.ReviewingOlderVersion => UnityEngine.Color.yellow,
                _ => UnityEngine.Color.white,
            };
        }
        string getStateText(NitoriNetwork.Common.WorkshopCardPoolState state)
        {
            if (_stateTexts.TryGetValue(state, out var text))
            {
                return game.lang._(text);
            }
            return game.lang._("未知");
        }

        /// <summary>
        /// Returns the localized "none" text for an empty list. Otherwise each review gives one
        /// line: the result tag (green pass, red reject, plain discussion) followed by its message,
        /// or the no-description text when the message is empty.
        /// </summary>
        string getReviewsText(IEnumerable<NitoriNetwork.Common.WorkshopCardPoolReview> reviews)
        {
            if (reviews.Count() <= 0)
            {
                return game.lang._("无");
            }

            var lines = reviews.Select(r =>
            {
                var result = r.Result switch
                {
                    NitoriNetwork.Common.WorkshopReviewResult.Pass => "<color=green>" + game.lang._(REVIEW_RESULT_PASS) + "</color>",
                    NitoriNetwork.Common.WorkshopReviewResult.NotPass => "<color=red>" + game.lang._(REVIEW_RESULT_NOT_PASS) + "</color>",
                    _ => game.lang._(REVIEW_RESULT_COMMENT),
                };
                var message = string.IsNullOrEmpty(r.Message) ? game.lang._(NO_DESCRIPTION_PROVIDED) : r.Message;
                return game.lang._(REVIEW_TEMPLATE, result, message);
            });
            return string.Join('\n', lines);
        }
        #endregion


        #region Browse

        /// <summary>
        /// Does nothing when this user is already being viewed, unless forceUpdate is set.
        /// Otherwise the page goes back to 0 before loading.
        /// </summary>
        async Task viewUser(int uid, bool forceUpdate = false)
        {
            if (_viewingUser == uid && !forceUpdate)
            {
                return;
            }
            _viewingUser = uid;
            _page = 0;
            await updatePage();
        }

        /// <summary>
        /// Locks the browse controls, clears the pool cache and empties both item lists, then
        /// loads. Hot page 0 fills only the hot list and every other page fills only the browse
        /// list. A failure leaves both lists empty, shows the warning state and checks for an
        /// unauthorized session. finally always unlocks the controls.
        /// </summary>
        async Task updatePage()
        {
            _ui.setLoadingState(LoadingState.Loading);
            _ui.setViewingUser(_viewingUser >= 0);

            if (_viewingUser >= 0)
            {
                string text = game.lang._(VIEWING_USER_NAME_TEMPLATE, getUserName(_viewingUser));
                _ui.setViewingUserLabel(text);
            }

            try
            {
                _loadingPage = true;
                updateBrowseComponents();
                _cardPoolCacheDict.Clear();
                // Old hot and browse items are cleared right away, so they cannot be clicked while the
                // new page loads.
                _ui.updateBrowseCardPools(Array.Empty<WorkshopCardPoolItemViewData>());
                _ui.updateHotCardPools(Array.Empty<WorkshopCardPoolItemViewData>());
                await loadPage(_page, _sorting);
                var cardPoolItems = await getCurrentPageViewData();
                if (isHotBrowse(_sorting) && _page == 0)
                {
                    _ui.updateHotCardPools(cardPoolItems);
                }
                else
                {
                    _ui.updateBrowseCardPools(cardPoolItems);
                }
                _ui.setPageText(game.lang._("第{0}页", _page + 1));
                _ui.setLoadingState(LoadingState.Normal);
            }
            catch (Exception e)
            {
                Debug.LogError($"加载创意工坊页面{_page}失败：{e}");
                _ui.setLoadingState(LoadingState.Warning);
                checkUnauthorized(e);
            }
            finally
            {
                _loadingPage = false;
                updateBrowseComponents();
            }
        }

        /// <summary>
        /// A single user's list never uses the hot layout, because the hot flag is passed as false.
        /// Only the all-users search sends _searchFilter.
        /// </summary>
        async Task loadPage(int page, Sorting sorting)
        {
            var sortStr = sortingStrings.TryGetValue(sorting, out var str) ? str : "new";
            if (_viewingUser >= 0)
            {
                var count = getMaxPoolCountOfPage(page, false);
                var offset = getPoolPageOffset(page, false);
                _currentPageCardPools = await game.network.getWorkshopUserCardPools(_viewingUser, offset, count, sortStr);
            }
            else
            {
                var hot = isHotBrowse(sorting);
                var count = getMaxPoolCountOfPage(page, hot);
                var offset = getPoolPageOffset(page, hot);
                _currentPageCardPools = await game.network.searchWorkshopPageCardPools(offset, count, _searchFilter, sortStr);
            }
        }

        /// <summary>
        /// Each start must be matched by a stopWaiting for the same task. The handlers here pair
        /// them with try/finally.
        /// </summary>
        void startWaiting(bool showProgress = false)
        {
            scene.waitingBlocker.addWaitingTask(WaitingTask.LoadWorkshop, showProgress: showProgress);
        }

        void setWaitingText(string text)
        {
            scene.waitingBlocker.setText(text);
        }

        void setWaitingProgress(float progress)
        {
            scene.waitingBlocker.setProgress(progress);
        }

        void stopWaiting()
        {
            scene.waitingBlocker.removeWaitingTask(WaitingTask.LoadWorkshop);
        }

        /// <summary>
        /// Items are built one at a time. On hot page 0, each item also shows its 1-based rank.
        /// </summary>
        async Task<WorkshopCardPoolItemViewData[]> getCurrentPageViewData()
        {
            int count = _currentPageCardPools.Length;
            WorkshopCardPoolItemViewData[] viewDatas = new WorkshopCardPoolItemViewData[count];
            for (int i = 0; i < count; i++)
            {
                var viewData = await getCardPoolItemViewData(_currentPageCardPools[i]);
                if (isHotBrowse(_sorting) && _page == 0)
                {
                    viewData.numberVisible = true;
                    viewData.number = i + 1;
                }
                viewDatas[i] = viewData;
            }
            return viewDatas;
        }


        /// <summary>
        /// Cover, author name and rating are fetched for each item. The shown rating is good minus
        /// bad: 12 good and 3 bad give 9.
        /// </summary>
        async Task<WorkshopCardPoolItemViewData> getCardPoolItemViewData(NitoriNetwork.Common.WorkshopCardPoolInfo info)
        {
            var sprite = await loadCardPoolCoverImage(info.CoverImage);
            var authorName = getUserName((int)info.Author);
            var rating = await game.network.getCardPoolRating(info.ID);
            return new WorkshopCardPoolItemViewData
            {
                image = sprite,
                name = info.Name,
                isPendingResource = info.State == NitoriNetwork.Common.WorkshopCardPoolState.PendingResource,
                isWarning = info.State == NitoriNetwork.Common.WorkshopCardPoolState.Updated || info.State == NitoriNetwork.Common.WorkshopCardPoolState.NotPass || info.State == NitoriNetwork.Common.WorkshopCardPoolState.ReviewingOlderVersion,
                isError = info.State == NitoriNetwork.Common.WorkshopCardPoolState.Deleted,
                isWaiting = info.State == NitoriNetwork.Common.WorkshopCardPoolState.Reviewing || info.State == NitoriNetwork.Common.WorkshopCardPoolState.ReviewingOlderVersion,
                author = authorName,
                numberVisible = false,
                number = 0,
                rating = (int)rating.GoodCount - (int)rating.BadCount,
            };
        }

        /// <summary>
        /// The delete mode is offered only for a non-deleted pool whose Author is the signed-in
        /// user.
        /// </summary>
        async Task<DeckListItemViewData> getCardPoolHeaderViewData(NitoriNetwork.Common.WorkshopCardPoolInfo info)
        {
            var sprite = await loadCardPoolCoverImage(info.CoverImage);
            var mode = DeckListItem.Mode.Default;
            if (info.State != NitoriNetwork.Common.WorkshopCardPoolState.Deleted && game.network.logic.UserInfo != null && info.Author == game.network.logic.UserInfo.UID)
            {
                mode = DeckListItem.Mode.CanDelete;
            }
            return new DeckListItemViewData
            {
                image = sprite,
                mode = mode,
                name = info.Name,
            };
        }

        /// <summary>
        /// Any exception from the user lookup gives the localized unknown-user text instead of
        /// failing the caller.
        /// </summary>
        string getUserName(int author)
        {
            try
            {
                var user = game.network.getUserInfo(author);
                return user.Name;
            }
            catch (Exception e)
            {
                Debug.LogWarning($"无法找到用户{author}：{e}");
                return game.lang._("未知用户");
            }
        }

        /// <summary>
        /// During a load, everything is locked. Otherwise previous is enabled after page 0, and
        /// next when the page holds at least the size expected for it.
        /// </summary>
        void updateBrowseComponents()
        {
            if (_loadingPage)
            {
                _ui.setBrowseComponentsInteractable(false);
                _ui.setPageButtonInteractable(false, false);
            }
            else
            {
                _ui.setBrowseComponentsInteractable(true);
                int count = _currentPageCardPools?.Length ?? 0;
                int maxCount = getMaxPoolCountOfPage(_page, isHotBrowse(_sorting));
                _ui.setPageButtonInteractable(_page > 0, count >= maxCount);
            }
        }

        /// <summary>
        /// Pool comments carry no rating, so 0 is shown. Time conversion is the same as in
        /// updateCardPoolDetails.
        /// </summary>
        private WorkshopCommentViewData getCardPoolCommentViewData(NitoriNetwork.Common.WorkshopCardPoolComment comment)
        {
            DateTime dateTime = DateTime.UnixEpoch.AddSeconds(comment.CreatedAt);
            dateTime += TimeZoneInfo.Local.GetUtcOffset(dateTime);
            string timeText = game.lang._(DATETIME_TEMPLATE, dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute);
            return new WorkshopCommentViewData
            {
                comment = comment.Content,
                time = timeText,
                rating = 0,
                userName = getUserName((int)comment.UID),
            };
        }

        /// <summary>
        /// Same as the pool version, except that card comments keep their own rating.
        /// </summary>
        private WorkshopCommentViewData getCardCommentViewData(NitoriNetwork.Common.WorkshopCardComment comment)
        {
            DateTime dateTime = DateTime.UnixEpoch.AddSeconds(comment.CreatedAt);
            dateTime += TimeZoneInfo.Local.GetUtcOffset(dateTime);
            string timeText = game.lang._(DATETIME_TEMPLATE, dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute);
            return new WorkshopCommentViewData
            {
                comment = comment.Content,
                time = timeText,
                rating = comment.Rating,
                userName = getUserName((int)comment.UID),
            };
        }

        /// <summary>
        /// Only hot page 0 uses the smaller hot count.
        /// </summary>
        int getMaxPoolCountOfPage(int page, bool hot)
        {
            if (hot && page == 0)
            {
                return _hotPoolCount;
            }
            return _poolCountPerPage;
        }

        /// <summary>
        /// In hot mode, later pages are shifted by the hot items. With _hotPoolCount 3 and 16 per
        /// page: page 0 starts at 0, page 1 at 3, page 2 at 19. In non-hot mode, page 2 starts at
        /// 32.
        /// </summary>
        int getPoolPageOffset(int page, bool hot)
        {
            if (hot)
            {
                if (page == 0)
                {
                    return 0;
                }
                return (page - 1) * getMaxPoolCountOfPage(page, hot) + _hotPoolCount;
            }
            return page * getMaxPoolCountOfPage(page, hot);
        }

        /// <summary>
        /// Hot layout applies only to the all-users list sorted by Hottest or Rating.
        /// </summary>
        bool isHotBrowse(Sorting sorting)
        {
            return _viewingUser < 0 && (sorting == Sorting.Rating || sorting == Sorting.Hottest);
        }
        #endregion

        /// <summary>
        /// The card being viewed. It keeps the controller so it can reach the game's managers when
        /// building its view data.
        /// </summary>
        private class CardDetailsData
        {
            public CardDefine cardDefine;

            private WorkshopCtrl _controller;

            public CardDetailsData(WorkshopCtrl controller, CardDefine define)
            {
                _controller = controller;
                cardDefine = define;
            }

            /// <summary>
            /// Looks up the card's skin in the viewed pool and lists only sounds with a path, the
            /// same filter the sound play handler uses. It also loads the character data, the
            /// rating and the card image.
            /// </summary>
            public async Task<WorkshopCardDetailsViewData> getViewData(NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo, string creator)
            {
                var game = _controller.game;
                var cardManager = game.card;
                var poolRef = new CardPoolReference(workshopInfo.ID, (int)workshopInfo.Version);
                var skin = cardManager.getCardSkin(poolRef, cardDefine.id);
                var skinSoundRefs = skin.getAllSoundRefs();
                var skinSoundRefsValid = skinSoundRefs.Where(r => !string.IsNullOrEmpty(r.path));
                var sounds = skinSoundRefsValid.Select(r => game.editor.translateCardSoundName(r.name)).ToArray();
                var (characterIcon, characterName) = await getCharacterData(game, workshopInfo);
                var rating = await game.network.getCardRating(workshopInfo.ID, cardDefine.id);
                return new WorkshopCardDetailsViewData
                {
                    card = Game.UIHelper.getCardDefineViewData(cardDefine, skin, cardManager),
                    cardImage = await cardManager.loadCardImage(poolRef, skin, true),
                    cardPoolName = workshopInfo.Name,
                    creator = creator,
                    characterIcon = characterIcon,
                    characterName = characterName,
                    flavor = string.Empty,
                    positiveRating = rating?.GoodCount.ToString(),
                    negativeRating = rating?.BadCount.ToString(),
                    sounds = sounds,
                };
            }

            /// <summary>
            /// Returns the neutral label when the card has no character or the character's pool ID
            /// is 0. Otherwise the character's pool is resolved among the viewed pool and its
            /// dependencies. If the pool or the define cannot be found, it returns the
            /// unknown-character label with no icon.
            /// </summary>
            async Task<(Sprite, string)> getCharacterData(Game.MainManager game, NitoriNetwork.Common.WorkshopCardPoolInfo workshopInfo)
            {
                var cardManager = game.card;
                var characterRef = CATEGORY.getCharacterRef(cardDefine);
                if (characterRef == null || characterRef.cardPoolId == 0)
                {
                    return (null, game.lang._("中立"));
                }
                var localPoolRefs = workshopInfo.Dependencies.Select(d => new CardPoolReference(d.ID, d.Version)).Prepend(new CardPoolReference(workshopInfo.ID, (int)workshopInfo.Version));
                var characterPoolRef = cardManager.getCardPoolReferenceInEnv(characterRef.cardPoolId, localPoolRefs);
                if (characterPoolRef != null)
                {
                    Game.CardPool characterPool = (await cardManager.getOrLoadCardPool(characterPoolRef)).Item2;
                    if (characterPool != null)
                    {
                        CardDefine characterDefine = characterPool.cardDefineList.FirstOrDefault(d => d.id == characterRef.defineId);
                        if (characterDefine != null)
                        {
                            var characterIcon = await cardManager.loadCardImage(characterDefine, true);
                            var characterName = cardManager.getCardName(characterPoolRef, characterDefine.id);
                            return (characterIcon, characterName);
                        }
                    }
                }
                return (null, game.lang._("未知人物"));
            }
        }
        /// <summary>
        /// The order matches _sortValues, whose first entry sets the initial sort.
        /// </summary>
        private enum Sorting
        {
            Hottest,
            Newest,
            Rating,
        }

        /// <summary>
        /// Target of the comment dialog. submit posts the text and reports success, and
        /// updateComments reloads the matching list.
        /// </summary>
        private abstract class CommentSource
        {
            protected WorkshopCtrl ctrl;

            public abstract Task<bool> submit(string comment);

            public abstract Task updateComments();

            public CommentSource(WorkshopCtrl ctrl)
            {
                this.ctrl = ctrl;
            }
        }

        private class CommentSourceCardPool : CommentSource
        {
            public NitoriNetwork.Common.WorkshopCardPoolInfo info;

            public CommentSourceCardPool(WorkshopCtrl ctrl, NitoriNetwork.Common.WorkshopCardPoolInfo info) : base(ctrl)
            {
                this.info = info;
            }

            /// <summary>
            /// Posts behind the waiting blocker. Errors go through onExceptionDialog and give
            /// false, so the dialog stays open.
            /// </summary>
            public override async Task<bool> submit(string comment)
            {
                var game = ctrl.game;
                var scene = ctrl.scene;
                try
                {
                    scene.waitingBlocker.addWaitingTask(WaitingTask.LoadWorkshop);
                    await game.network.postWorkshopCardPoolComment(info.ID, comment);
                    return true;
                }
                catch (Exception e)
                {
                    string dialogTitle = game.lang._("错误");
                    ctrl.onExceptionDialog(e, dialogTitle);
                    return false;
                }
                finally
                {
                    scene.waitingBlocker.removeWaitingTask(WaitingTask.LoadWorkshop);
                }
            }

            /// <summary>
            /// Reloads the pool's comments at the current comment page.
            /// </summary>
            public override Task updateComments()
            {
                return ctrl.updateCardPoolComments(info.ID);
            }
        }

        private class CommentSourceCard : CommentSource
        {
            public NitoriNetwork.Common.WorkshopCardPoolInfo info;
            public int cardId;

            public CommentSourceCard(WorkshopCtrl ctrl, NitoriNetwork.Common.WorkshopCardPoolInfo info, int cardId) : base(ctrl)
            {
                this.info = info;
                this.cardId = cardId;
            }

            /// <summary>
            /// Posts to one card of the pool behind the waiting blocker, with the same error
            /// handling as the pool source.
            /// </summary>
            public override async Task<bool> submit(string comment)
            {
                var game = ctrl.game;
                var scene = ctrl.scene;
                try
                {
                    scene.waitingBlocker.addWaitingTask(WaitingTask.LoadWorkshop);
                    await game.network.postWorkshopCardComment(info.ID, cardId, comment);
                    return true;
                }
                catch (Exception e)
                {
                    string dialogTitle = game.lang._("错误");
                    ctrl.onExceptionDialog(e, dialogTitle);
                    return false;
                }
                finally
                {
                    scene.waitingBlocker.removeWaitingTask(WaitingTask.LoadWorkshop);
                }
            }

            /// <summary>
            /// Reloads the card's comments at the current card comment page.
            /// </summary>
            public override Task updateComments()
            {
                return ctrl.updateCardComments(info.ID, cardId);
            }
        }
    }

}
