/*
 * Points an effect from its source toward its destination each update. When _scaleByDistance is
 * on, it scales _scaleRoot, or itself, by the distance.
 */
using UnityEngine;

namespace Game.Animations
{
    //延伸指定的向量
    //Start forward: up
    public class VectorEffect : TableEffect
    {
        [Header("Scaling")]
        [SerializeField] private bool _scaleByDistance = false;

        [SerializeField] private Vector3 _scaleFactors = Vector3.up;
        [SerializeField] private Vector3 _scaleMultiplier = Vector3.one;

        [SerializeField] private Transform _scaleRoot = null;

        protected override void updateAnim(float deltaTime)
        {
            Vector3 startPos = sourceTransform ? sourceTransform.position : Vector3.zero;
            Vector3 toTarget = (destTransform ? destTransform.position : startPos) - startPos;

            transform.position = startPos;
            transform.forward = toTarget.normalized;

            if (_scaleByDistance)
            {
                // Every axis stretches by the distance along the facing direction, so the stretch
                // does not depend on the world orientation of the line.
                var distanceScale = Vector3.one * toTarget.magnitude;
                distanceScale.Scale(_scaleMultiplier);
                //scaling
                float xScale = Mathf.Lerp(1, distanceScale.x, _scaleFactors.x);
                float yScale = Mathf.Lerp(1, distanceScale.y, _scaleFactors.y);
                float zScale = Mathf.Lerp(1, distanceScale.z, _scaleFactors.z);
                var localScale = new Vector3(xScale, yScale, zScale);
                if (_scaleRoot)
                {
                    _scaleRoot.localScale = localScale;
                }
                else
                {
                    transform.localScale = localScale;
                }
            }
        }
    }
}
