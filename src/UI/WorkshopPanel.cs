/*
 * Drives the workshop screen's widgets through the caller's calls and turns the buttons, toggles,
 * dropdown and inputs into events. Beyond the copies it keeps for its template lists, it holds no
 * workshop state, so the listener decides what each click leads to. Awake wires all listeners,
 * closes the rule panel and comment dialog, and opens the browse page. The two comment lists are
 * child components whose events are forwarded under pool and card names. The static updateItems
 * fills any text-button list from a template and is also used by the comment list.
 */
using BJSYGameCore.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The workshop screen: the list of shared pools with its sorting, search and pages, a pool's details with
    /// its cards and comments, a card's details, the upload panels and the comment dialog. Clicks are only
    /// passed on as events.
    /// </summary>
    public class WorkshopPanel : MonoBehaviour
    {
        /// <summary>
        /// setWorkshopPage compares each of the four page objects with this value on its own, so
        /// choosing one value shows that page and hides the other three.
        /// </summary>
        public enum WorkshopPage
        {
            Loading,
            Browse,
            CardPoolDetails,
            CardDetails,
        }

        /// <summary>
        /// Chooses between the info tab and the comment list inside a pool's details.
        /// </summary>
        public enum CardPoolDetailPage
        {
            Info,
            Comments,
        }

        /// <summary>
        /// Chooses between the card's info tab and its comment list inside a card's details.
        /// </summary>
        public enum CardDetailPage
        {
            Card,
            Comments,
        }

        /// <summary>
        /// Widgets that lie outside any single page: the return button, the upload and download
        /// buttons, the download bar and the hint text.
        /// </summary>
        [SerializeField] private Button _returnButton;
        [SerializeField] private GameObject _loadingPage;
        [SerializeField] private GameObject _browsePage;
        [SerializeField] private GameObject _cardPoolDetailsPage;
        [SerializeField] private GameObject _cardDetailsPage;
        [SerializeField] private Button _uploadButton;
        [SerializeField] private Button _downloadButton;
        [SerializeField] private Text _downloadButtonText;
        [SerializeField] private Slider _downloadProgress;
        [SerializeField] private Text _hintText;

        /// <summary>
        /// Browse page widgets. The hot and browse templates are copied once for each pool shown.
        /// </summary>
        [SerializeField] private Dropdown _sortDropdown;
        [SerializeField] private InputField _searchInput;
        [SerializeField] private Button _homeButton;
        [SerializeField] private Button _mineButton;
        [SerializeField] private Button _refreshButton;
        [SerializeField] private Text _viewingUserText;
        [SerializeField] private GameObject _loadingObject;
        [SerializeField] private GameObject _warningObject;
        [SerializeField] private Button _hotItemTemplate;
        [SerializeField] private Button _browseItemTemplate;
        [SerializeField] private Button _prevPageButton;
        [SerializeField] private Button _nextPageButton;
        [SerializeField] private Text _pageText;

        /// <summary>
        /// Pool details widgets. _cardPoolComments is a comment list whose events Awake forwards.
        /// </summary>
        [SerializeField] private Text _cardPoolNameText;
        [SerializeField] private Image _cardPoolImage;
        [SerializeField] private Button _deleteButton;
        [SerializeField] private Button _creatorButton;
        [SerializeField] private Text _cardPoolDetailsText;
        [SerializeField] private Text _stateText;
        [SerializeField] private Text _reviewsText;
        [SerializeField] private Button _cardPoolInfoTabButton;
        [SerializeField] private Button _cardPoolCommentsTabButton;
        [SerializeField] private GameObject _cardPoolInfoTab;
        [SerializeField] private WorkshopCommentList _cardPoolComments;

        /// <summary>
        /// Card details widgets. _soundTemplate is copied once for each sound name.
        /// </summary>
        [SerializeField] private Text _cardText;
        [SerializeField] private Image _cardImage;
        [SerializeField] private Image _characterImage;
        [SerializeField] private Button _soundTemplate;
        [SerializeField] private Button _cardInfoTabButton;
        [SerializeField] private Button _cardCommentsTabButton;
        [SerializeField] private GameObject _cardInfoTab;
        [SerializeField] private WorkshopCommentList _cardComments;

        /// <summary>
        /// Upload flow: a panel to pick a pool, then a panel for the description and the agree
        /// toggle, with the rule panel opened from it.
        /// </summary>
        [SerializeField] private GameObject _selectUploadPoolPanel;
        [SerializeField] private Button _selectUploadPoolCloseButton;
        [SerializeField] private Button _selectUploadPoolTemplate;
        [SerializeField] private GameObject _uploadPoolPanel;
        [SerializeField] private Image _uploadPoolImage;
        [SerializeField] private Text _uploadPoolText;
        [SerializeField] private InputField _descriptionInput;
        [SerializeField] private Toggle _agreeRuleToggle;
        [SerializeField] private Button _ruleViewButton;
        [SerializeField] private Button _uploadConfirmButton;
        [SerializeField] private Button _uploadCloseButton;
        [SerializeField] private GameObject _rulePanel;
        [SerializeField] private Text _ruleText;
        [SerializeField] private Button _ruleCloseButton;

        /// <summary>
        /// Comment dialog. Its input is emptied each time the dialog is shown.
        /// </summary>
        [SerializeField] private GameObject _commentDialog;
        [SerializeField] private InputField _commentInput;
        [SerializeField] private Toggle _positiveToggle;
        [SerializeField] private Button _submitCommentButton;
        [SerializeField] private Button _commentDialogCloseButton;

        /// <summary>
        /// Copies made from each template. They are kept between calls and handed to updateItems
        /// with their own template, and a click reports a copy's position in its list.
        /// </summary>
        private readonly List<RectTransform> _hotItems = new List<RectTransform>();
        private readonly List<RectTransform> _browseItems = new List<RectTransform>();
        private readonly List<RectTransform> _soundItems = new List<RectTransform>();
        private readonly List<RectTransform> _selectUploadPoolItems = new List<RectTransform>();

        public event Action onReturnClick;
        /// <summary>
        /// Index of the chosen dropdown option, in the order given to setSortItems.
        /// </summary>
        public event Action<int> onSortChanged;
        public event Action onViewMineClicked;
        public event Action onHomeClicked;
        /// <summary>
        /// Raised when editing ends, not on each keystroke.
        /// </summary>
        public event Action<string> onSearchFilterChanged;
        public event Action onRefreshClicked;
        /// <summary>
        /// Position of the clicked copy in _hotItems.
        /// </summary>
        public event Action<int> onHotCardPoolItemClick;
        /// <summary>
        /// Position of the clicked copy in _browseItems.
        /// </summary>
        public event Action<int> onBrowseCardPoolItemClick;
        /// <summary>
        /// True for the next page, false for the previous one.
        /// </summary>
        public event Action<bool> onPageButtonClicked;
        public event Action onUploadClick;
        public event Action onCardPoolDetailsDeleteClicked;
        public event Action onCardPoolDetailsCreatorClicked;
        public event Action onCardPoolDetailsDownloadClick;
        /// <summary>
        /// Carries the tab that was pressed. The panel does not switch tabs itself, so the listener
        /// must call setCardPoolDetailsPage.
        /// </summary>
        public event Action<CardPoolDetailPage> onCardPoolDetailsTabClick;
        public event Action onCardPoolDetailsCommentButtonClick;
        public event Action<bool> onCardPoolDetailsCommentPageButtonClick;
        public event Action onUploadPanelSelectCardPoolCloseButtonClick;
        /// <summary>
        /// Position of the clicked copy among the pools given to setSelectingUploadPools.
        /// </summary>
        public event Action<int> onUploadPanelCardPoolItemClick;
        public event Action onClickWorkshopRuleViewButton;
        /// <summary>The description and whether the rules were agreed to.</summary>
        public event Action<string, bool> onUploadPanelConfirmButtonClick;
        public event Action onUploadPanelCloseButtonClick;
        /// <summary>
        /// Position of the clicked copy among the sound names given to setCardDetails.
        /// </summary>
        public event Action<int> onCardDetailsSoundPlayClicked;
        /// <summary>
        /// Carries the tab that was pressed. The listener switches tabs through setCardDetailsPage.
        /// </summary>
        public event Action<CardDetailPage> onCardDetailsTabClick;
        public event Action onCardDetailsCommentButtonClick;
        public event Action<bool> onCardDetailsCommentPageButtonClick;
        public event Action onCommentDialogClose;
        /// <summary>The comment and whether the positive rating was chosen.</summary>
        public event Action<string, bool> onSubmitComment;

        void Awake()
        {
            _returnButton.onClick.AddListener(() => onReturnClick?.Invoke());
            _sortDropdown.onValueChanged.AddListener(i => onSortChanged?.Invoke(i));
            _mineButton.onClick.AddListener(() => onViewMineClicked?.Invoke());
            _homeButton.onClick.AddListener(() => onHomeClicked?.Invoke());
            // onEndEdit fires when the input is submitted or loses focus, so the search filter is
            // sent once for each edit.
            _searchInput.onEndEdit.AddListener(s => onSearchFilterChanged?.Invoke(s));
            _refreshButton.onClick.AddListener(() => onRefreshClicked?.Invoke());
            _prevPageButton.onClick.AddListener(() => onPageButtonClicked?.Invoke(false));
            _nextPageButton.onClick.AddListener(() => onPageButtonClicked?.Invoke(true));
            _uploadButton.onClick.AddListener(() => onUploadClick?.Invoke());
            _deleteButton.onClick.AddListener(() => onCardPoolDetailsDeleteClicked?.Invoke());
            _creatorButton.onClick.AddListener(() => onCardPoolDetailsCreatorClicked?.Invoke());
            _downloadButton.onClick.AddListener(() => onCardPoolDetailsDownloadClick?.Invoke());
            _cardPoolInfoTabButton.onClick.AddListener(() => onCardPoolDetailsTabClick?.Invoke(CardPoolDetailPage.Info));
            _cardPoolCommentsTabButton.onClick.AddListener(() => onCardPoolDetailsTabClick?.Invoke(CardPoolDetailPage.Comments));
            // The comment lists raise plain C# events, so they are subscribed with += instead of
            // AddListener.
            _cardPoolComments.onCommentButtonClick += () => onCardPoolDetailsCommentButtonClick?.Invoke();
            _cardPoolComments.onPageButtonClick += next => onCardPoolDetailsCommentPageButtonClick?.Invoke(next);
            _selectUploadPoolCloseButton.onClick.AddListener(() => onUploadPanelSelectCardPoolCloseButtonClick?.Invoke());
            _ruleViewButton.onClick.AddListener(() => onClickWorkshopRuleViewButton?.Invoke());
            // The only listener here that acts on the panel itself instead of raising an event.
            _ruleCloseButton.onClick.AddListener(() => _rulePanel.SetActive(false));
            // The text and toggle are read when the click happens, so the event gets what the user
            // entered then.
            _uploadConfirmButton.onClick.AddListener(() => onUploadPanelConfirmButtonClick?.Invoke(_descriptionInput.text, _agreeRuleToggle.isOn));
            _uploadCloseButton.onClick.AddListener(() => onUploadPanelCloseButtonClick?.Invoke());
            _cardInfoTabButton.onClick.AddListener(() => onCardDetailsTabClick?.Invoke(CardDetailPage.Card));
            _cardCommentsTabButton.onClick.AddListener(() => onCardDetailsTabClick?.Invoke(CardDetailPage.Comments));
            _cardComments.onCommentButtonClick += () => onCardDetailsCommentButtonClick?.Invoke();
            _cardComments.onPageButtonClick += next => onCardDetailsCommentPageButtonClick?.Invoke(next);
            _commentDialogCloseButton.onClick.AddListener(() => onCommentDialogClose?.Invoke());
            _submitCommentButton.onClick.AddListener(() => onSubmitComment?.Invoke(_commentInput.text, _positiveToggle.isOn));
            // Starting state: both overlays are closed and the browse page is shown. The loading
            // page stays hidden until the caller asks for it.
            _rulePanel.SetActive(false);
            _commentDialog.SetActive(false);
            setWorkshopPage(WorkshopPage.Browse);
        }

        /// <summary>
        /// Keeps copies of the template, a button showing its text, one per text; a click passes the copy's index.
        /// </summary>
        internal static void updateItems(Button template, List<RectTransform> items, string[] texts, Action<int> onClick)
        {
            // The callbacks below look up a Text on each copy, so the template is given one when
            // it has none.
            if (template.GetComponent<Text>() == null)
                template.gameObject.AddComponent<Text>();
            // The template's parent holds the copies, one for each text. The first callback sets
            // copy i's text to texts[i]. The second adds a click listener to a copy that looks up
            // items.IndexOf when the click happens, so the reported index follows the copy's place
            // in the list at that moment. A null onClick, as the comment list passes, makes clicks
            // do nothing.
            UIHelper.updateList(template.transform.parent as RectTransform, template.transform as RectTransform, items, texts.Length,
                (i, item) => item.GetComponent<Text>().text = texts[i],
                item => item.GetComponent<Button>().onClick.AddListener(() => onClick?.Invoke(items.IndexOf(item))), null);
        }

        public void setSortItems(string[] names)
        {
            // The options are cleared first, so a second call replaces them instead of appending.
            _sortDropdown.ClearOptions();
            _sortDropdown.AddOptions(names.ToList());
        }

        public void setWorkshopPage(WorkshopPage page)
        {
            // Each page object is compared with the value on its own, so one call shows the chosen
            // page and hides the other three.
            _loadingPage.SetActive(page == WorkshopPage.Loading);
            _browsePage.SetActive(page == WorkshopPage.Browse);
            _cardPoolDetailsPage.SetActive(page == WorkshopPage.CardPoolDetails);
            _cardDetailsPage.SetActive(page == WorkshopPage.CardDetails);
        }

        #region Browse
        public void setLoadingState(LoadingState state)
        {
            // Loading and Warning each show their own object, and any other state hides both.
            _loadingObject.SetActive(state == LoadingState.Loading);
            _warningObject.SetActive(state == LoadingState.Warning);
        }

        /// <summary>A user's list has no search.</summary>
        public void setViewingUser(bool viewingUser)
        {
            _viewingUserText.gameObject.SetActive(viewingUser);
            _searchInput.gameObject.SetActive(!viewingUser);
        }

        public void setViewingUserLabel(string text)
        {
            _viewingUserText.text = text;
        }

        public void updateHotCardPools(WorkshopCardPoolItemViewData[] items)
        {
            // Each pool becomes one text line from getItemText, and a click raises
            // onHotCardPoolItemClick with the copy's position.
            updateItems(_hotItemTemplate, _hotItems, items.Select(getItemText).ToArray(), i => onHotCardPoolItemClick?.Invoke(i));
        }

        public void updateBrowseCardPools(WorkshopCardPoolItemViewData[] items)
        {
            // Works the same way as the hot list, but with the browse template and its own copies
            // and event.
            updateItems(_browseItemTemplate, _browseItems, items.Select(getItemText).ToArray(), i => onBrowseCardPoolItemClick?.Invoke(i));
        }

        /// <summary>"number. name - author (rating)", then the state marks.</summary>
        static string getItemText(WorkshopCardPoolItemViewData item)
        {
            // The marks always come in this fixed order. For example, number 3 shown, name "P",
            // author "a", rating 12 and only isWarning set give "3. P - a (12) [warning]". With
            // numberVisible false the "3. " is dropped, and with pending and error both set the
            // marks read " [pending] [error]".
            var marks = (item.isPendingResource ? " [pending]" : "") + (item.isWaiting ? " [waiting]" : "") + (item.isWarning ? " [warning]" : "") + (item.isError ? " [error]" : "");
            return $"{(item.numberVisible ? item.number + ". " : "")}{item.name} - {item.author} ({item.rating}){marks}";
        }

        public void setPageText(string text)
        {
            _pageText.text = text;
        }

        /// <summary>
        /// Turns the sort, search, home, mine and refresh controls on or off together. The page
        /// buttons are left alone and have setPageButtonInteractable.
        /// </summary>
        public void setBrowseComponentsInteractable(bool interactable)
        {
            _sortDropdown.interactable = interactable;
            _searchInput.interactable = interactable;
            _homeButton.interactable = interactable;
            _mineButton.interactable = interactable;
            _refreshButton.interactable = interactable;
        }

        public void setPageButtonInteractable(bool prev, bool next)
        {
            // Each button is set on its own, so the first page can disable prev while next stays
            // usable.
            _prevPageButton.interactable = prev;
            _nextPageButton.interactable = next;
        }
        #endregion

        #region Card pool details
        public void setCardPoolDetails(DeckListItemViewData header, WorkshopCardPoolDetailsViewData details)
        {
            _cardPoolNameText.text = header.name;
            _cardPoolImage.sprite = header.image;
            // The delete button is shown only for the CanDelete mode of the header.
            _deleteButton.gameObject.SetActive(header.mode == DeckListItem.Mode.CanDelete);
            // Seven lines in a fixed order: creator, creation time, card count, version, the
            // ratings, description and dependencies. Ratings "5" and "2" read "+5 -2".
            _cardPoolDetailsText.text = string.Join("\n", details.creator, details.creationTime, details.cardCount, details.version,
                $"+{details.positiveRating} -{details.negativeRating}", details.description, details.dependencies);
        }

        public void setCardPoolDetailsStateVisible(bool visible)
        {
            _stateText.gameObject.SetActive(visible);
        }

        public void setCardPoolDetailsState(Color color, string text)
        {
            // The colour and the text are set in the same call, so the state line changes as one.
            _stateText.color = color;
            _stateText.text = text;
        }

        public void setReviewsVisible(bool visible)
        {
            _reviewsText.gameObject.SetActive(visible);
        }

        public void setReviewsText(string text)
        {
            _reviewsText.text = text;
        }

        public void setCardPoolDetailsPage(CardPoolDetailPage page)
        {
            // Works the same way as setWorkshopPage: one call shows either the info tab or the
            // comment list, never both.
            _cardPoolInfoTab.SetActive(page == CardPoolDetailPage.Info);
            _cardPoolComments.gameObject.SetActive(page == CardPoolDetailPage.Comments);
        }

        /// <summary>
        /// These three pass straight through to the pool's comment list, so callers need not reach
        /// the child component.
        /// </summary>
        public void setCardPoolCommentPageText(string text) => _cardPoolComments.setPageText(text);

        public void setCardPoolCommentPageButtonInteractable(bool prev, bool next) => _cardPoolComments.setPageButtonInteractable(prev, next);

        public void setCardPoolComments(WorkshopCommentViewData[] comments, bool error) => _cardPoolComments.setComments(comments, error);
        #endregion

        #region Download and upload
        /// <summary>The download button while a pool is open or downloading, the upload button otherwise.</summary>
        public void switchUploadOrDownloadButton(bool showDownload)
        {
            // Exactly one of the two buttons is active after each call.
            _downloadButton.gameObject.SetActive(showDownload);
            _uploadButton.gameObject.SetActive(!showDownload);
        }

        public void setDownloadButtonInteractable(bool interactable)
        {
            _downloadButton.interactable = interactable;
        }

        public void setDownloadButtonText(string text)
        {
            _downloadButtonText.text = text;
        }

        public void setDownloadProgressVisible(bool visible)
        {
            _downloadProgress.gameObject.SetActive(visible);
        }

        /// <summary>From 0 to 1.</summary>
        public void setDownloadProgress(float progress)
        {
            _downloadProgress.value = progress;
        }

        public void showHintMessage(string message)
        {
            // The text is set before the object is shown. A second call only replaces the message.
            _hintText.text = message;
            _hintText.gameObject.SetActive(true);
        }

        public void hideHintMessage()
        {
            _hintText.gameObject.SetActive(false);
        }

        public void setSelectUploadPoolPanelVisible(bool visible)
        {
            _selectUploadPoolPanel.SetActive(visible);
        }

        public void setSelectingUploadPools(DeckListItemViewData[] pools)
        {
            // Only the pools' names are shown, and a click raises onUploadPanelCardPoolItemClick
            // with the copy's position.
            updateItems(_selectUploadPoolTemplate, _selectUploadPoolItems, pools.Select(p => p.name).ToArray(), i => onUploadPanelCardPoolItemClick?.Invoke(i));
        }

        public void setUploadPoolPanelVisible(bool visible)
        {
            _uploadPoolPanel.SetActive(visible);
        }

        public void setUploadingPool(DeckListItemViewData pool, int cardCount, int version, string dependencies)
        {
            _uploadPoolImage.sprite = pool.image;
            // Four lines: name, card count, version and dependencies.
            _uploadPoolText.text = string.Join("\n", pool.name, cardCount, version, dependencies);
            // The description and agree toggle are reset, so each pool opened for upload starts
            // blank and not yet agreed. The confirm event reads both back.
            _descriptionInput.text = "";
            _agreeRuleToggle.isOn = false;
        }

        public void showWorkshopRule(string rule)
        {
            // The rule panel is hidden again only by its close button, which Awake wires.
            _ruleText.text = rule;
            _rulePanel.SetActive(true);
        }
        #endregion

        #region Card details
        public void setCardDetails(WorkshopCardDetailsViewData card)
        {
            _cardImage.sprite = card.cardImage;
            _characterImage.sprite = card.characterIcon;
            // Eight lines: name, cost, description, pool name, creator, character name, flavor and
            // ratings. A cost of 3 shows as "3", and ratings "4" and "1" show as "+4 -1".
            _cardText.text = string.Join("\n", card.card.name, card.card.cost, card.card.description, card.cardPoolName, card.creator,
                card.characterName, card.flavor, $"+{card.positiveRating} -{card.negativeRating}");
            // The sound names fill the sound list. A click reports the copy's position, and the
            // listener plays that sound.
            updateItems(_soundTemplate, _soundItems, card.sounds, i => onCardDetailsSoundPlayClicked?.Invoke(i));
        }

        public void setCardDetailsPage(CardDetailPage page)
        {
            // Works the same way as the pool details tabs: either the card tab or the comment list
            // is shown.
            _cardInfoTab.SetActive(page == CardDetailPage.Card);
            _cardComments.gameObject.SetActive(page == CardDetailPage.Comments);
        }

        /// <summary>
        /// These three pass straight through to the card's comment list.
        /// </summary>
        public void setCardCommentPageText(string text) => _cardComments.setPageText(text);

        public void setCardCommentPageButtonInteractable(bool prev, bool next) => _cardComments.setPageButtonInteractable(prev, next);

        public void setCardComments(WorkshopCommentViewData[] comments, bool error) => _cardComments.setComments(comments, error);
        #endregion

        #region Comment dialog
        public void showCommentDialog()
        {
            // Only the input is emptied on each opening; the positive toggle keeps its last value.
            _commentInput.text = "";
            _commentDialog.SetActive(true);
        }

        public void hideCommentDialog()
        {
            // Hiding leaves the typed text in place until the next showCommentDialog clears it.
            _commentDialog.SetActive(false);
        }
        #endregion
    }
}
