/*
 * Collects the events bound to an action across the card pools in an environment, and adds,
 * removes and lists event defines on local card pools. Built-in pools are answered by the event
 * manager. For a template action in another pool, its own event plus all child events found by the
 * event manager are returned, and any other case returns null. Edits to event defines do nothing
 * if the local pool cannot be resolved.
 */
using MukioI18n;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;
using TouhouCardEngine.Unclassified;
using UnityEngine;

namespace Game
{
    public partial class CardManager : Manager
    {
        #region Event Handlers

        public EventReference[] getActionBindedEventsRecursive(long poolId, int actionId, IEnumerable<ICardPoolReference> poolSet)
        {
            // The pool id is resolved among poolSet, so the same id can point to a different pool
            // depending on the environment passed in.
            ICardPoolReference cardPoolRef = getCardPoolReferenceInEnv(poolId, poolSet);
            if (isBuiltinCardPool(cardPoolRef))
                return game.eventManager.getBuiltinActionBindedEventsRecursive(actionId);

            // Only generated actions of template type have events to collect; a missing define or
            // any other kind returns null.
            if (getActionDefine(cardPoolRef, actionId) is GeneratedActionDefine actionDefine && actionDefine.type == NodeDefineType.Template)
            {
                EventReference eventRef = getEventReferenceOfAction(actionDefine);

                // The action's own event comes first. The event manager then appends the children
                // found in poolSet to the same list.
                List<EventReference> eventReferences = new List<EventReference>() { eventRef };
                game.eventManager.getEventReferenceChildrenNonAlloc(eventRef, poolSet, eventReferences);
                return eventReferences.ToArray();
            }
            return null;
        }

        #endregion

        #region DataOp

        #region EventDefine

        private void addEventDefine(long cardPoolId, EventDefine define)
        {
            ICardPoolReference poolRef = getLocalCardPoolReference(cardPoolId);
            if (tryGetCardPool(poolRef, out CardPool cardPool))
            {
                cardPool.eventDefineList.Add(define);
            }
        }

        private void removeEventDefine(long cardPoolId, string eventName)
        {
            ICardPoolReference poolRef = getLocalCardPoolReference(cardPoolId);
            if (tryGetCardPool(poolRef, out CardPool cardPool))
            {
                // Removes every define with that event name, so duplicate names are all deleted at
                // once.
                cardPool.eventDefineList.RemoveAll((e) => e.eventName == eventName);
            }
        }

        private EventDefine[] getEventDefines(CardPool cardPool)
        {
            // Returns a new array, so callers can change it without altering the pool's list.
            return cardPool.eventDefineList.ToArray();
        }

        #endregion

        #endregion
    }
}
