/*
 * Replaces Button's colour transition with one that cross-fades every graphic listed by the
 * required MultiTargetGraphics component to the ColorBlock colour for the current state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI
{
    [RequireComponent(typeof(MultiTargetGraphics))]
    public class MultiGraphicButton : Button
    {
        private Graphic[] graphics;
        private MultiTargetGraphics targetGraphics;

        protected override void Start()
        {
            base.Start();
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            // With no graphics listed, this returns without calling the base transition, so no
            // tint is applied at all.
            if (!GetGraphics())
                return;
            Color color = state switch
            {
                SelectionState.Disabled => colors.disabledColor,
                SelectionState.Highlighted => colors.highlightedColor,
                SelectionState.Pressed => colors.pressedColor,
                SelectionState.Selected => colors.selectedColor,
                SelectionState.Normal => colors.normalColor,
                _ => Color.white,
            };
            // The fade time is 0 when the change is instant and colors.fadeDuration otherwise;
            // time scale is ignored and alpha is included.
            foreach (var graphic in graphics)
                graphic.CrossFadeColor(color, instant ? 0f : colors.fadeDuration, true, true);
        }

        private bool GetGraphics()
        {
            if (!targetGraphics)
                targetGraphics = GetComponent<MultiTargetGraphics>();
            graphics = targetGraphics?.TargetGraphics;
            return graphics != null && graphics.Length != 0;
        }
    }
}
