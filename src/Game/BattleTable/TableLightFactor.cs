/*
 * While enabled, registers itself with every active TableLightController on its own object and its
 * ancestors, so those controllers take its targetIntensity into account. It leaves them when
 * disabled. When its parent changes, it leaves the old controllers and joins those in the new
 * hierarchy.
 */
using System.Collections.Generic;
using MukioI18n;
using UnityEngine;

namespace Game.BattleTable
{
    public class TableLightFactor : MonoBehaviour
    {
        [SerializeField]
        private float _targetIntensity = 1;
        public float targetIntensity { get => _targetIntensity; set => _targetIntensity = value; }


        [SerializeField]
        private List<TableLightController> _controllers = new List<TableLightController>();
        
        private void OnTransformParentChanged()
        {
            // Removing from the controllers found last time comes first, so the factor does not
            // stay registered with a former parent after a move.
            removeControllerFactor();
            addControllerFactor();
        }

        private void OnEnable()
        {
            addControllerFactor();
        }

        private void OnDisable()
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
            // _controllers is refilled here, so any list set in the inspector is replaced when the
            // component enables.
            GetComponentsInParent(false, _controllers);
            foreach (var controller in _controllers)
            {
                controller.addFactor(this);
            }
        }
    }
}
