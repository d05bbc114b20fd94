/*
 * Sets a light's intensity every frame from the registered factors. It uses the lowest factor
 * target times maxIntensity, or just maxIntensity when no factor is registered.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.BattleTable
{
    public class TableLightController : MonoBehaviour
    {
        [SerializeField]
        private Light _light;

        [SerializeField]
        private float maxIntensity = 1;

        [SerializeField]
        private List<TableLightFactor> _factors = new List<TableLightFactor>();

        public void addFactor(TableLightFactor factor)
        {
            _factors.Add(factor);
        }

        public bool removeFactor(TableLightFactor factor)
        {
            return _factors.Remove(factor);
        }

        void Update()
        {
            // For factors of 0.3 and 0.8 with maxIntensity 1.5, the intensity is 0.45. A factor
            // added twice stays in effect until it is removed twice.
            _light.intensity = _factors.Count > 0 ? _factors.Min(f => f.targetIntensity) * maxIntensity : maxIntensity;
        }
    }
}
