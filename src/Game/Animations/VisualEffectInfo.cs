/*
 * Holds the source and destination transforms that TableEffect.init copies into an effect.
 */
using UnityEngine;

namespace Game.Animations
{
    public class VisualEffectInfo
    {
        public Transform srcTransform;
        public Transform destTransform;
    }
}
