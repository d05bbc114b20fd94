using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A card as a list shows it: its name and image; the pointer resting on it is reported.
    /// </summary>
    public class Card : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] private Text _nameText;
        [SerializeField] private Image _image;

        public event Action<Card> onHoverEnter;
        public event Action<Card> onHoverExit;

        public void display(string name, Sprite image)
        {
            _nameText.text = name;
            _image.sprite = image;
        }

        void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
        {
            onHoverEnter?.Invoke(this);
        }

        void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
        {
            onHoverExit?.Invoke(this);
        }
    }
}
