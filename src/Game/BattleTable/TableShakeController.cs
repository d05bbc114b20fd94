/*
 * Shakes a camera by moving it to a new random local offset every frame while any factor is
 * registered. The size of the shake comes from the strongest factor's shakeValue scaled by
 * maxShakeValue. The camera returns to its local origin when the last factor leaves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MukioI18n;
using UnityEngine;

namespace Game.BattleTable
{
    public class TableShakeController : MonoBehaviour
    {
        [SerializeField]
        private Camera _camera;

        [SerializeField]
        private float maxShakeValue = 1;

        [SerializeField]
        private List<TableShakeFactor> _factors = new List<TableShakeFactor>();

        public void addFactor(TableShakeFactor factor)
        {
            _factors.Add(factor);
        }

        public bool removeFactor(TableShakeFactor factor)
        {
            if (_factors.Remove(factor))
            {
                if (_factors.Count <= 0)
                {
                    // With no factors, Update leaves the camera alone, so this is where a shake
                    // stops.
                    _camera.transform.localPosition = Vector3.zero;
                }
                return true;
            }
            return false;
        }

        void Update()
        {
            if (_factors.Count > 0)
            {
                var value = _factors.Max(f => f.shakeValue);
                // If the strongest factor is zero, the camera rests at its rest position.
                if (value == 0)
                {
                    _camera.transform.localPosition = Vector3.zero;
                    return;
                }

                // The integer Range overload excludes the upper bound, so the angle is a whole
                // number of degrees from 0 to 359.
                var angle = UnityEngine.Random.Range(0, 360);
                // With a value of 0.5 and maxShakeValue 2, the magnitude is drawn from 0 to 1. The
                // offset lies in the camera's local XY plane.
                var magnitude = UnityEngine.Random.Range(0, value * maxShakeValue);
                var offset = Quaternion.Euler(0, 0, angle) * new Vector3(magnitude, 0, 0);
                _camera.transform.localPosition = offset;
            }
        }
    }
}
