/*
 * Places and aims an arrow between two table points. connect raises both ends to the higher of
 * their heights and places the line at the start and the head at the end, using the table's
 * table-to-world conversion. It turns both pieces to face along the offset, then stretches the
 * line on its local z so that line plus head cover the distance.
 */
using BJSYGameCore.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GameCore;

namespace Game.BattleTable
{
    public class AttackArrow : MonoBehaviour
    {
        [SerializeField]
        private Transform _arrowHeadTransform;
        [SerializeField]
        private Transform _arrowLineTransform;

        [SerializeField]
        private float _arrowHeadHeight;
        [SerializeField]
        private float _arrowLineLength;

        public void setActive(bool active)
        {
            gameObject.SetActive(active);
        }

        public void connect(BattleTableManager table, Vector3 from, Vector3 to)
        {
            // Both ends take the higher y, so the offset is horizontal and the arrow does not tilt
            // up or down.
            float maxYPos = Mathf.Max(from.y, to.y);
            from.y = maxYPos;
            to.y = maxYPos;

            _arrowLineTransform.position = table.TableToWorldPosition(from);
            _arrowHeadTransform.position = table.TableToWorldPosition(to);
            
            Vector3 offset = to - from;
            Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, offset);
            Vector3 eulerAngle = rotation.eulerAngles;
            eulerAngle.x *= -1;
            eulerAngle.z = 0;
            _arrowLineTransform.localEulerAngles = eulerAngle;
            _arrowHeadTransform.localEulerAngles = eulerAngle;

            // Lengths are in table units. With an offset of 300, a head height of 50 and a line
            // length of 100, scaleZ is 2.5. An offset shorter than the head gives 0.
            float scaleZ = Mathf.Max(0, offset.magnitude - _arrowHeadHeight) / _arrowLineLength;
            _arrowLineTransform.localScale = new Vector3(1, 1, scaleZ);
        }
    }
}
