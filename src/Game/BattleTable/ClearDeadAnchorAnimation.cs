/*
 * When run, clears the table's dead-card anchors once and ends without waiting.
 */
using System.Collections;
using TouhouCardEngine.Interfaces.Requests;
using UnityEngine;
using GameCore;

namespace Game.BattleTable
{
    class ClearDeadAnchorAnimation : TableAnimation
    {
        public override IEnumerator update(BattleTableManager table)
        {
            table.clearDeadCardAnchors();
            yield break;
        }
    }
}
