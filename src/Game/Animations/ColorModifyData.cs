using TouhouCardEngine;
using UnityEngine;

namespace Game.Animations
{
    /// <summary>
    /// A colour given to one colour target group of an animation.
    /// </summary>
    public class ColorModifyData
    {
        public DefineReference animationRef;
        public int targetIndex;
        public Color color;
        public Color getColor() => color;
        public ColorModifyData Clone() => new ColorModifyData { animationRef = animationRef?.Clone(), targetIndex = targetIndex, color = color };
    }
}
