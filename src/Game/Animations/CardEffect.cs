/*
 * Makes the effect follow its source position each update. It can also copy the source's world
 * scale; with no source it stays put.
 */
using System;
using UnityEngine;

using Range = TouhouCardEngine.Range;

namespace Game.Animations
{
    public class CardEffect : TableEffect
    {
        [Header("Card Effect")]
        [SerializeField] private bool _useSourceScale = false;

        protected override void updateAnim(float deltaTime)
        {
            if (sourceTransform)
            {
                transform.position = sourceTransform.position;
                //根据card缩放
                if (_useSourceScale)
                {
                    // World scale is assigned as local scale, so it matches on screen only under
                    // an unscaled parent.
                    transform.localScale = sourceTransform.lossyScale;
                }
            }
        }
    }
}
