/*
 * While enabled, registers itself with every active TableShakeController on its own object and its
 * ancestors, and removes itself when disabled. It re-registers when its parent changes. The
 * controllers above it then shake by at least its shakeValue.
 */
using System;
using System.Collections.Generic;
using MukioI18n;
using UnityEngine;

namespace Game.BattleTable
{
    public class TableShakeFactor : MonoBehaviour
    {
        /// <summary>
        /// The inspector limits this to the range 0 to 1, but the shakeValue setter does not clamp.
        /// </summary>
        [SerializeField, Range(0, 1)]
        private float _shakeValue;

        [SerializeField]
        private List<TableShakeController> _controllers = new List<TableShakeController>();

        void OnTransformParentChanged()
        {
            removeControllerFactor();
            addControllerFactor();
        }

        void OnEnable()
        {
            addControllerFactor();
        }

        void OnDisable()
        {
            removeControllerFactor();
        }

        private void removeControllerFactor()
        {
            foreach (var controller in _controllers)
            {
                controller.removeFactor(this);
            }
            _controllers.Clear();
        }

        private void addControllerFactor()
        {
            _controllers.Clear();
            // Only active controllers are found. The same list is kept to record which controllers
            // to leave later.
            GetComponentsInParent(false, _controllers);
            foreach (var controller in _controllers)
            {
                controller.addFactor(this);
            }
        }

        public float shakeValue
        {
            get => _shakeValue;
            set => _shakeValue = value;
        }
    }
}
