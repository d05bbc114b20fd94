// Stand-in for BJSYGameCore.UI's MultiSelectDropdown: a dropdown whose opened list ticks any number of options.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;

namespace BJSYGameCore.UI
{
    public class MultiSelectDropdown : Selectable, IPointerClickHandler
    {
        [Serializable] public class DropdownEvent : UnityEvent<bool[]> { }
        [SerializeField] RectTransform m_Template;
        [SerializeField] float m_AlphaFadeSpeed = 0.15f;
        [SerializeField] List<string> m_Options = new List<string>();
        [SerializeField] bool[] m_Values = new bool[0];
        GameObject list, blocker;
        public RectTransform template => m_Template;
        /// <summary>Kept for the callers; nothing fades here.</summary>
        public float alphaFadeSpeed { get => m_AlphaFadeSpeed; set => m_AlphaFadeSpeed = value; }
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Values = new bool[0];
        }
        public void AddOptions(List<string> options)
        {
            m_Options.AddRange(options);
            Array.Resize(ref m_Values, m_Options.Count);
        }
        public void SetValueWithoutNotify(bool[] values) => m_Values = (bool[])values.Clone();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (canUse(eventData)) Show();
        }

        /// <summary>
        /// Opens the list, as Unity's dropdown does: a "Blocker" button that closes it, and an active copy of the
        /// template named "DropdownList", both at the top of the hierarchy (where Unity's root canvas is). Once
        /// the copy is awake, one toggle per option ("Item0"... with a "Label" text) is added to it; ticking one
        /// reports every option's state. The flag changes nothing here.
        /// </summary>
        public void Show(bool reopen = false)
        {
            if (!IsActive() || !IsInteractable() || list != null) return;
            var root = transform;
            while (root.parent != null) root = root.parent;
            blocker = SceneFiller.child(root.gameObject, "Blocker", false);
            blocker.AddComponent<Button>().onClick.AddListener(Hide);
            var shown = list = Instantiate(m_Template.gameObject, root);
            shown.name = "DropdownList";
            shown.SetActive(true);
            if (list != shown) return; // the list's own start reopened it
            for (int i = 0; i < m_Options.Count; i++)
            {
                var toggle = SceneFiller.child(shown, "Item" + i, false).AddComponent<Toggle>();
                SceneFiller.child(toggle.gameObject, "Label", false).AddComponent<Text>().text = m_Options[i];
                toggle.SetIsOnWithoutNotify(i < m_Values.Length && m_Values[i]);
                int index = i;
                toggle.onValueChanged.AddListener(isOn =>
                {
                    if (index >= m_Values.Length) return;
                    m_Values[index] = isOn;
                    onValueChanged.Invoke((bool[])m_Values.Clone());
                });
            }
        }

        /// <summary>Closes the list at once: its objects stop now and go at the end of the frame.</summary>
        public void Hide()
        {
            foreach (var go in new[] { list, blocker })
            {
                if (go == null) continue;
                go.SetActive(false);
                Destroy(go);
            }
            list = blocker = null;
        }

        protected override void OnDisable()
        {
            Hide();
            base.OnDisable();
        }
    }
}
