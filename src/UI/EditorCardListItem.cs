/*
 * A card entry in the editor list that re-raises its button click, its card's hover and its own
 * drag events with itself as sender, and can show a count against a maximum. Drag events are
 * raised with no interactable check and no scroll forwarding.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
    // 编辑器卡牌列表项
    public class EditorCardListItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public event Action<EditorCardListItem> onClick;               // 点击事件
        public event Action<EditorCardListItem> onHoverEnter;          // 悬停进入事件
        public event Action<EditorCardListItem> onHoverExit;           // 悬停退出事件
        public event Action<EditorCardListItem, PointerEventData> onBeginDrag; // 开始拖拽事件
        public event Action<EditorCardListItem, PointerEventData> onDrag;       // 拖拽事件
        public event Action<EditorCardListItem, PointerEventData> onEndDrag;    // 结束拖拽事件

        public Card card => _card;

        [SerializeField] private Card _card;                           // 卡牌对象
        [SerializeField] private Button _button;                       // 按钮
        [SerializeField] private GameObject _countGameObject;          // 计数游戏对象
        [SerializeField] private Text _countText;                      // 计数文本

        // 显示计数
        public void showCount(int count, int max)
        {
            // Both the badge object and its text are optional, and if either is missing nothing
            // changes; count 2 with max 3 displays 2/3.
            if (_countGameObject == null) return;
            if (_countText == null) return;
            _countGameObject.SetActive(true);
            _countText.text = $"{count}/{max}";
        }

        // 隐藏计数
        public void hideCount()
        {
            // Needs only the badge object, so the count still hides when the text is absent.
            if (_countGameObject == null) return;
            _countGameObject.SetActive(false);
        }

        protected void Awake()
        {
            _button.onClick.AddListener(onClickCallback); // 订阅按钮点击事件
            // The card argument is dropped, and listeners receive this list item instead.
            _card.onHoverEnter += (card) => onHoverEnter?.Invoke(this); // 订阅卡牌悬停进入事件
            _card.onHoverExit += (card) => onHoverExit?.Invoke(this); // 订阅卡牌悬停退出事件
        }

        void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
        {
            onBeginDrag?.Invoke(this, eventData);
        }

        void IDragHandler.OnDrag(PointerEventData eventData)
        {
            onDrag?.Invoke(this, eventData);
        }

        void IEndDragHandler.OnEndDrag(PointerEventData eventData)
        {
            onEndDrag?.Invoke(this, eventData);
        }

        private void onClickCallback()
        {
            onClick?.Invoke(this);
        }
    }
}
