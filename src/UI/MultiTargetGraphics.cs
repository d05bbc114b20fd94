using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// The graphics that a MultiGraphicButton tints together.
    /// </summary>
    public class MultiTargetGraphics : MonoBehaviour
    {
        public Graphic[] TargetGraphics;
    }
}
