using System.Collections.Generic;
using System.Linq;

namespace Game
{
    public static class CardPoolHelper
    {
        /// <summary>
        /// The ids of the pools the pool depends on, directly or through other pools, as their stored infos
        /// say; the pool itself is among them only when a dependency leads back to it.
        /// </summary>
        public static IEnumerable<long> GetCardPoolDependencies(long cardPoolId, CardManager cardManager)
        {
            var result = new List<long>();
            var pending = new Queue<long>();
            pending.Enqueue(cardPoolId);
            while (pending.Count > 0)
            {
                var info = cardManager.getLocalCardPoolInfo(pending.Dequeue());
                if (info?.dependencyRefs == null)
                    continue;
                foreach (var depId in info.dependencyRefs.Select(d => d.id))
                {
                    if (result.Contains(depId))
                        continue;
                    result.Add(depId);
                    pending.Enqueue(depId);
                }
            }
            return result;
        }
    }
}
