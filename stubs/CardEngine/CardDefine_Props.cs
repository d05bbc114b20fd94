// Stand-in for the card engine's reading and writing of a card define's properties, tags, keywords and effects.
using System.Collections;
using System.Linq;

namespace TouhouCardEngine
{
    public partial class CardDefine
    {
        /// <summary>The property, or default when it is missing or of another type.</summary>
        public T getProp<T>(string name) => propDict.TryGetValue(name, out var value) && value is T typed ? typed : default;
        public void setProp(string name, object value) => propDict[name] = value;

        /// <summary>Property "tags" lists the define's tags.</summary>
        public string[] getTags() => strings("tags");
        public bool hasTag(string tag) => getTags().Contains(tag);
        /// <summary>Property "keywords" lists the define's keywords.</summary>
        public bool hasKeyword(string keyword) => strings("keywords").Contains(keyword);

        string[] strings(string name) => getProp<IEnumerable>(name)?.Cast<object>().Select(o => o?.ToString()).ToArray() ?? new string[0];

        public Effect[] getEffects() => effectList.ToArray<Effect>();
    }
}
