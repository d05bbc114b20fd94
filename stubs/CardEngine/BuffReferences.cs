// Stand-in for the card engine's walk over a define's values for the buffs they name: property values, effect
// properties and the constants of effect graph nodes, arrays included.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TouhouCardEngine
{
    static class BuffReferences
    {
        internal static BuffReference[] collect(IDictionary<string, object> props, IEnumerable<GeneratedEffect> effects)
        {
            var list = new List<BuffReference>();
            void add(object value)
            {
                if (value is BuffReference buffRef)
                {
                    if (!list.Contains(buffRef)) list.Add(buffRef);
                }
                else if (value is IEnumerable items && !(value is string))
                {
                    foreach (var item in items) add(item);
                }
            }
            foreach (var values in allValues(props, effects)) add(values);
            return list.ToArray();
        }

        internal static void replace(IDictionary<string, object> props, IEnumerable<GeneratedEffect> effects, BuffReference from, BuffReference to)
        {
            object swap(object value)
            {
                if (value is BuffReference buffRef && buffRef == from) return to;
                if (value is object[] array)
                    for (int i = 0; i < array.Length; i++) array[i] = swap(array[i]);
                return value;
            }
            void swapAll(IDictionary<string, object> dict)
            {
                foreach (var key in dict.Keys.ToArray()) dict[key] = swap(dict[key]);
            }
            if (props != null) swapAll(props);
            foreach (var effect in effects)
            {
                swapAll(effect.propDict);
                foreach (var node in effect.actionGraphList.SelectMany(g => g.nodes).OfType<ActionNode>())
                    foreach (var values in node.inputValues.Values) swap(values);
            }
        }

        static IEnumerable<object> allValues(IDictionary<string, object> props, IEnumerable<GeneratedEffect> effects)
        {
            if (props != null)
                foreach (var value in props.Values) yield return value;
            foreach (var effect in effects)
            {
                foreach (var value in effect.propDict.Values) yield return value;
                foreach (var node in effect.actionGraphList.SelectMany(g => g.nodes).OfType<ActionNode>())
                    foreach (var values in node.inputValues.Values) yield return values;
            }
        }
    }
}
