/*
 * A collapsible section that lists a card's property fields. The header button toggles the
 * contents. Value-change and button events from each PropertyItemField are re-raised through this
 * component's own events, so listeners subscribe here once rather than on every field. updateItems
 * rebuilds the field list from the given infos through UIHelper.updateList.
 */
using BJSYGameCore.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CardPropertiesFoldout : MonoBehaviour
    {
        [SerializeField] private Button _headerButton;
        [SerializeField] private RectTransform _arrow;
        [SerializeField] private GameObject _contentsObj;
        [SerializeField] private RectTransform _propItemsRoot;
        [SerializeField] private RectTransform _propItemTemplate;
        [SerializeField] private List<RectTransform> _itemList;

        public event Action<string, object> onPropValueChanged;
        public event Action<string, int[], ValueInputFieldButton> onClickPropButton;

        public void setExpanded(bool expand)
        {
            _contentsObj.SetActive(expand);
            // Vector3.back * 90 is (0, 0, -90), which turns the arrow a quarter turn clockwise
            // when expanded and back to zero when collapsed.
            _arrow.localEulerAngles = expand ? Vector3.back * 90f : Vector3.zero;
            // Rebuilds the layout right away so parent layouts size to the shown or hidden
            // contents in the same frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
        }

        /// <summary>
        /// The expanded state is read from the contents object's own active flag; no separate field
        /// holds it.
        /// </summary>
        public bool isExpanded() => _contentsObj.activeSelf;

        public void updateItems(PropertyItemInfo[] items)
        {
            // The first callback fills each field from the info at the same index; the other two
            // add and remove the same forwarding handlers, so this pair must stay symmetric or
            // fields would forward twice or keep stale subscriptions.
            UIHelper.updateList(_propItemsRoot, _propItemTemplate, _itemList, items.Length, (index, rect) =>
            {
                rect.GetComponent<PropertyItemField>().updateItem(items[index]);
            }, rect =>
            {
                var field = rect.GetComponent<PropertyItemField>();

                field.onValueChanged += onPropValueChangedCallback;
                field.onClickButton += onClickPropButtonCallback;
            }, rect =>
            {
                var field = rect.GetComponent<PropertyItemField>();

                field.onValueChanged -= onPropValueChangedCallback;
                field.onClickButton -= onClickPropButtonCallback;
            });
        }

        public PropertyItemField[] getPropertyItemFields() => _itemList.Select(i => i.GetComponent<PropertyItemField>()).ToArray();

        public PropertyItemField getPropertyItemField(string name)
        {
            // Linear search that skips null entries and items without a PropertyItemField, and
            // returns the first name match or null.
            for (int i = 0; i < _itemList.Count; i++)
            {
                RectTransform itemObj = _itemList[i];
                if (itemObj == null) continue;
                PropertyItemField item = itemObj.GetComponent<PropertyItemField>();
                if (item == null) continue;
                if (item.propertyName == name) return item;
            }
            return null;
        }

        private void Awake()
        {
            _headerButton.onClick.AddListener(onClickHeaderButtonCallback);
        }

        private void onClickHeaderButtonCallback()
        {
            setExpanded(!isExpanded());
        }

        private void onClickPropButtonCallback(string name, int[] itemIndexes, ValueInputFieldButton button)
        {
            onClickPropButton?.Invoke(name, itemIndexes, button);
        }

        private void onPropValueChangedCallback(string name, object value)
        {
            onPropValueChanged?.Invoke(name, value);
        }
    }
}
