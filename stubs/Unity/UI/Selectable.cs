// Stand-in for UnityEngine.UI's Selectable, ColorBlock, Button, Toggle and Scrollbar: interactable state,
// state transitions, and the click and value events that the host's commands raise.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.96f, 0.96f, 0.96f),
            pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
            colorMultiplier = 1,
            fadeDuration = 0.1f,
        };
    }

    public class Selectable : UIBehaviour
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }
        [SerializeField] bool m_Interactable = true;
        [SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        public ColorBlock colors => m_Colors;
        public bool interactable
        {
            get => m_Interactable;
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                DoStateTransition(currentSelectionState, false);
            }
        }
        /// <summary>
        /// Unity also returns false when a parent CanvasGroup blocks interaction; this stub reads
        /// only the flag.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;
        /// <summary>No pointer hovers here, so a selectable is either normal or disabled.</summary>
        protected SelectionState currentSelectionState => IsInteractable() ? SelectionState.Normal : SelectionState.Disabled;
        protected override void OnEnable()
        {
            base.OnEnable();
            DoStateTransition(currentSelectionState, true);
        }
        /// <summary>
        /// Empty in this stub; Unity tints or swaps the target graphic for the state, using the
        /// colour block.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant) { }
        /// <summary>Whether a click or key reaches it: active, enabled and interactable.</summary>
        protected bool canUse(PointerEventData eventData) =>
            (eventData == null || eventData.button == PointerEventData.InputButton.Left) && IsActive() && IsInteractable();
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (canUse(eventData)) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                // Unity also updates the toggle's group and fades its checkmark graphic; this
                // setter only stores and raises the event.
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
        public void SetIsOnWithoutNotify(bool value) => m_IsOn = value;
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (canUse(eventData)) isOn = !isOn;
        }
    }

    public class Scrollbar : Selectable { }
}
