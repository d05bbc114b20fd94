/*
 * A deck list entry that shows a name, an image and an optional count, and reports pointer events
 * to its owner. Because it takes drag events itself, it passes any drag that listeners did not
 * consume on to the enclosing ScrollRect, so dragging across entries still scrolls the list. The
 * interactable flag silences drag and click events but not hover or deselect.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    public class CardViewDeckCardListItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IDeselectHandler
    {
        public event Action<CardViewDeckCardListItem, PointerEventData> onBeginDrag;
        public event Action<CardViewDeckCardListItem, PointerEventData> onDrag;
        public event Action<CardViewDeckCardListItem, PointerEventData> onEndDrag;
        public event Action<CardViewDeckCardListItem, PointerEventData> onClick;
        public event Action<CardViewDeckCardListItem, PointerEventData> onPointerEnter;
        public event Action<CardViewDeckCardListItem, PointerEventData> onPointerExit;
        public event Action<CardViewDeckCardListItem> onDeselect;

        [SerializeField] private Text _nameText;
        [SerializeField] private Image _image;
        [SerializeField] private Text _numberText;

        /// <summary>
        /// When false, drag and click events are not raised, and drags then reach the scroll view
        /// unless the event was marked used elsewhere.
        /// </summary>
        public bool interactable { get; set; } = true;

        public void updateView(string name, Sprite sprite)
        {
            // A count of 0 hides the number badge.
            updateView(name, sprite, 0);
        }

        public void updateView(string name, Sprite sprite, int count)
        {
            _nameText.text = name;
            _image.sprite = sprite;

            // The number text is optional; only a positive count shows it, so 2 is displayed while
            // 0 or -1 hides it.
            if (_numberText != null)
            {
                if (count > 0)
                {
                    _numberText.gameObject.SetActive(true);
                    _numberText.text = count.ToString();
                }
                else
                {
                    _numberText.gameObject.SetActive(false);
                }
            }
        }

        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            if (interactable)
            {
                onBeginDrag?.Invoke(this, eventData);
            }
            // A listener that calls Use() on the event keeps the drag for itself; otherwise the
            // same event is sent by name to the parent ScrollRect's OnBeginDrag, and
            // DontRequireReceiver avoids an error if nothing receives it.
            if (!eventData.used)
            {
                GetComponentInParent<ScrollRect>()?.SendMessage("OnBeginDrag", eventData, SendMessageOptions.DontRequireReceiver);
            }
        }

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            if (interactable)
            {
                onDrag?.Invoke(this, eventData);
            }
            if (!eventData.used)
            {
                GetComponentInParent<ScrollRect>()?.SendMessage("OnDrag", eventData, SendMessageOptions.DontRequireReceiver);
            }
        }

        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            if (interactable)
            {
                onEndDrag?.Invoke(this, eventData);
            }
            if (!eventData.used)
            {
                GetComponentInParent<ScrollRect>()?.SendMessage("OnEndDrag", eventData, SendMessageOptions.DontRequireReceiver);
            }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (interactable)
            {
                onClick?.Invoke(this, eventData);
            }
        }

        /// <summary>
        /// Hover is reported regardless of interactable.
        /// </summary>
        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            onPointerEnter?.Invoke(this, eventData);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            onPointerExit?.Invoke(this, eventData);
        }

        void IDeselectHandler.OnDeselect(BaseEventData eventData)
        {
            onDeselect?.Invoke(this);
        }
    }
}
