/*
 * Shows one page of comments as text buttons copied from a template, and passes the comment button
 * and the two page buttons on as events. Paging is left to the listener: it sets the page text,
 * which page buttons work and the comments to show. Awake hides the error mark, and each
 * setComments call then shows or hides it.
 */
using BJSYGameCore.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A page of comments in the workshop, with the button that opens the comment dialog and the page buttons.
    /// </summary>
    public class WorkshopCommentList : MonoBehaviour
    {
        [SerializeField] private Button _commentButton;
        [SerializeField] private Button _prevPageButton;
        [SerializeField] private Button _nextPageButton;
        [SerializeField] private Text _pageText;
        [SerializeField] private GameObject _errorObject;
        [SerializeField] private Button _commentTemplate;
        private readonly List<RectTransform> _items = new List<RectTransform>();

        public event Action onCommentButtonClick;
        /// <summary>
        /// True for the next page, false for the previous one.
        /// </summary>
        public event Action<bool> onPageButtonClick;

        void Awake()
        {
            _commentButton.onClick.AddListener(() => onCommentButtonClick?.Invoke());
            _prevPageButton.onClick.AddListener(() => onPageButtonClick?.Invoke(false));
            _nextPageButton.onClick.AddListener(() => onPageButtonClick?.Invoke(true));
            _errorObject.SetActive(false);
        }

        public void setPageText(string text)
        {
            _pageText.text = text;
        }

        public void setPageButtonInteractable(bool prev, bool next)
        {
            _prevPageButton.interactable = prev;
            _nextPageButton.interactable = next;
        }

        /// <summary>Each comment reads "user time: comment", with its rating when it has one.</summary>
        public void setComments(WorkshopCommentViewData[] comments, bool error)
        {
            _errorObject.SetActive(error);
            // A positive rating gets a "+" added, and a negative one already carries its minus
            // sign, so 2 gives " +2", -1 gives " -1" and 0 adds nothing. For example, user "u",
            // time "t", rating 2 and comment "ok" give "u t +2: ok".
            var texts = comments.Select(c => $"{c.userName} {c.time}{(c.rating > 0 ? " +" + c.rating : c.rating < 0 ? " " + c.rating : "")}: {c.comment}").ToArray();
            WorkshopPanel.updateItems(_commentTemplate, _items, texts, null);
        }
    }
}
