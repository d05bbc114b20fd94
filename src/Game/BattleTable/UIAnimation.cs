/*
 * Serializable base that gives every animation a name. The name defaults to the concrete runtime
 * type's name, so a WaitAnim is named "WaitAnim".
 */
using System;
using TouhouCardEngine;
using UnityEngine;

namespace Game.BattleTable
{
    [Serializable]
    public class UIAnimation
    {
        [SerializeField]
        private string _name;
        public string name => _name;

        public UIAnimation()
        {
            _name = GetType().Name;
        }

        public UIAnimation(string name)
        {
            this._name = name;
        }
    }
}
