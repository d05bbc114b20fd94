/*
 * Lists the events a pool environment can use: the game's built-in events, found by reflection
 * once and cached, then the events of each other loaded pool in the environment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Shared;

namespace Game
{
    public partial class CardManager
    {
        /// <summary>
        /// Filled on the first call and reused; it holds one instance of each concrete event type
        /// with a parameterless constructor in the game's namespace, sorted by type name.
        /// </summary>
        EventDefine[] _builtinEventDefines;

        /// <summary>
        /// The game's own events (the built-in pool's), then the events of each pool of the environment; events
        /// marked obsolete only with includeObsolete.
        /// </summary>
        public EventDefine[] getAllEventDefines(bool includeObsolete, IEnumerable<ICardPoolReference> env)
        {
            _builtinEventDefines ??= typeof(TouhouHeartstone.THHGame).Assembly.GetTypes()
                .Where(t => t.Namespace == typeof(TouhouHeartstone.THHGame).Namespace && typeof(EventDefine).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.Name).Select(t => (EventDefine)Activator.CreateInstance(t)).ToArray();
            // Only the type's own Obsolete attribute counts, since inherit is false.
            var events = _builtinEventDefines.Where(e => includeObsolete || !e.GetType().IsDefined(typeof(ObsoleteAttribute), false)).ToList();
            // A null environment gives the built-in events only.
            foreach (var poolRef in env ?? Enumerable.Empty<ICardPoolReference>())
            {
                // The built-in pool is skipped because its events came from reflection; pools not
                // yet loaded add nothing.
                if (!isBuiltinCardPool(poolRef) && tryGetCardPool(poolRef, out var pool))
                    events.AddRange(pool.eventDefineList);
            }
            return events.ToArray();
        }
    }
}
