/*
 * Moves a projectile from source toward destination. _flyCurve gives distance along the line and
 * _offsetCurve a sideways offset, both scaled by the line's length and sampled at elapsed time.
 * The sideways direction is the travel direction turned 90 degrees about Y in table space.
 */
using UnityEngine;

namespace Game.Animations
{
    public class ProjectileEffect : TableEffect
    {
        [Header("Projectile")]
        [SerializeField] private AnimationCurve _flyCurve = AnimationCurve.Linear(0, 0, 1, 1);
        [SerializeField] private AnimationCurve _offsetCurve = AnimationCurve.Constant(0, 1, 0);

        [SerializeField] private bool _faceToTarget = true;

        [SerializeField] private Transform _projectileRoot = null;

        protected override void updateAnim(float deltaTime)
        {
            // Without a source the origin is used. Without a destination toTarget is zero, so
            // every offset is zero and the projectile sits at the start.
            Vector3 startPos = sourceTransform ? sourceTransform.position : Vector3.zero;
            Vector3 toTarget = (destTransform ? destTransform.position : startPos) - startPos;
            Vector3 toTargetDir = toTarget.normalized;
            
            Vector3 upDir;
            //以牌桌为上方向
            if (isTestMode())
            {
                upDir = Quaternion.Euler(0, 90, 0) * toTargetDir;
            }
            else
            {
                upDir = table.WorldToTablePosition(toTargetDir);
                upDir = Quaternion.Euler(0, 90, 0) * upDir;
                upDir = table.TableToWorldPosition(upDir);
            }

            //曲度
            float time = this.time;
            // Curves are sampled at raw elapsed seconds, not time divided by duration. For
            // example, with the default linear curve and a 10 unit line, time 0.5 gives flyValue
            // 5.
            var flyValue = _flyCurve.Evaluate(time) * toTarget.magnitude;
            var offsetValue = _offsetCurve.Evaluate(time) * toTarget.magnitude;
            Vector3 offsetPos = startPos + toTargetDir * flyValue + upDir * offsetValue;

            if (_projectileRoot)
            {
                // Converts the world point into the parent's local space, then adds the Root
                // child's local position as a fixed offset.
                _projectileRoot.localPosition 
                    = _projectileRoot.parent.InverseTransformPoint(offsetPos) + 
                    rootObj.transform.localPosition;
            }
            else
            {
                transform.position = offsetPos;
            }

            if (_faceToTarget)
            {
                transform.forward = toTarget.normalized;
            }
        }
    }
}
