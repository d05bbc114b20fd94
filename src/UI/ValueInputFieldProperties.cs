/*
 * Carries the choices for the graph editor's constant inputs. Most come as a names array and a
 * values array that must match in length and order, so index i of one labels index i of the other.
 * A few come with no names array, such as the buff values and the card properties, and the rest
 * are single strings or a string-to-string map.
 */
using System.Collections.Generic;
using Game;
using TouhouCardEngine;

namespace UI
{
    /// <summary>
    /// What the constant inputs of the graph editor offer: the names shown and the values stored, in parallel arrays.
    /// </summary>
    public class ValueInputFieldProperties
    {
        public string backText;
        public string[] graphTypeNames;
        public string[] graphTypeValues;
        public string[] eventNames;
        /// <summary>
        /// Unlike most pairs, the values here are event references rather than strings.
        /// </summary>
        public EventReference[] eventValues;
        public string[] eventTriggerTimeNames;
        public EventTriggerTime[] eventTriggerTimeValues;
        public string[] cardTypeNames;
        public string[] cardTypeValues;
        public BuffReference[] buffValues;
        public string anyPileName;
        public string[] pileNames;
        public string[] pileValues;
        public string[] keywordNames;
        public string[] keywordValues;
        public string[] cardTagNames;
        public string[] cardTagValues;
        public string[] effectTagNames;
        public string[] effectTagValues;
        public CardPropertyNameItem[] cardProperties;
        public string defaultValueTypeName;
        public Dictionary<string, string> valueTypeNames;
    }
}
