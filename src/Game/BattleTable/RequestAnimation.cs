/*
 * Typed base for animations that show one request. It stores the request as T, and running the
 * animation passes that typed request to the subclass's display.
 */
using System;
using System.Collections;
using UnityEngine;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using GameCore;

namespace Game.BattleTable
{
    [Serializable]
    public abstract class RequestAnimation<T> : RequestAnimation where T : IRequest
    {
        [SerializeField]
        private T _request;

        public abstract IEnumerator display(BattleTableManager table, T request);
        /// <summary>
        /// Assigning a request of any other type stores default(T), which is null for reference
        /// types. display then receives that default.
        /// </summary>
        public override IRequest request { get => _request; set => _request = value is T t ? t : default; }

        public override IEnumerator update(BattleTableManager table) => display(table, request is T t ? t : default);
    }
}
