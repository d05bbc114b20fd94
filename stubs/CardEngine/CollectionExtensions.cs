// Stand-in for the card engine's collection helpers that graphs use: subsets by the graph comparer, and random
// picks drawn from the game's seeded random source.
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    public static class CollectionExtensions
    {
        /// <summary>True when every element of the subset is in the set.</summary>
        public static bool isSubset(this IEnumerable<object> set, IEnumerable<object> subset)
        {
            var elements = set.ToArray();
            return subset.All(e => elements.Contains(e, GraphTypeHelper.graphEqualityComparer));
        }

        /// <summary>The elements in a random order.</summary>
        public static IEnumerable<T> shuffle<T>(this IEnumerable<T> collection, CardEngine game)
        {
            var array = collection.ToArray();
            for (int i = array.Length - 1; i > 0; i--)
            {
                int j = game.randomInt(0, i);
                (array[i], array[j]) = (array[j], array[i]);
            }
            return array;
        }

        /// <summary>Count elements taken at random, in the order they had (all of them when count is not below the length).</summary>
        public static IEnumerable<T> randomTake<T>(this IEnumerable<T> collection, CardEngine game, int count)
        {
            var indexed = collection.Select((e, i) => (e, i)).ToArray();
            return indexed.shuffle(game).Take(count).OrderBy(p => p.i).Select(p => p.e).ToArray();
        }
    }
}
