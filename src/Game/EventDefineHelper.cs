/*
 * Lookup helpers over sequences of event definitions and their before/after trigger times. Events
 * are matched by current name, and for most lookups also by obsolete names. Indexes and names are
 * produced in the sequence's own order, which lets editor lists map a selected index back to a
 * definition or trigger time.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TouhouCardEngine;

namespace Game {
    public static class EventDefineHelper {
        /// <summary>
        /// Matches by current eventName only and returns the zero-based position of the first
        /// match, or -1. Obsolete names are not checked here.
        /// </summary>
        public static int getEventTypeIndex(this IEnumerable<EventDefine> list, string eventName) {
            int index = 0;
            foreach (var item in list) {
                if (item.eventName == eventName)
                    return index;
                index++;
            }
            return -1;
        }

        public static string getEventTypeNameByIndex(this IEnumerable<EventDefine> list, int index) {
            // ElementAt throws when the index is outside the sequence, so a -1 from
            // getEventTypeIndex must not be passed back in.
            return list.ElementAt(index).eventName;
        }

        public static string[] getEventTypeNames(this IEnumerable<EventDefine> list) {
            return list.Select(e => e.eventName).ToArray();
        }

        /// <summary>
        /// The first definition whose current name or any obsolete name equals the given name wins.
        /// Returns null when nothing matches.
        /// </summary>
        public static EventDefine FindEventDefine(this IEnumerable<EventDefine> list, string eventTypeName) {
            return list.FirstOrDefault(e => e.eventName == eventTypeName
            || e.obsoleteNames != null
                && e.obsoleteNames.Contains(eventTypeName));
        }

        /// <summary>
        /// 会同时比较卡池id和事件名
        /// </summary>
        public static EventDefine FindEventDefine(this IEnumerable<EventDefine> list, EventReference eventRef) {
            // The card pool id must match for a current-name match and for an obsolete-name match
            // alike.
            return list.FirstOrDefault(e => e.cardPoolId == eventRef.cardPoolId && (e.eventName == eventRef.eventName
            || e.obsoleteNames != null
                && e.obsoleteNames.Contains(eventRef.eventName)));
        }

        public static EventTriggerTime getEventTriggerTimeByName(this IEnumerable<EventDefine> list, string triggerTimeName) {
            // Each definition's name and obsolete names are turned into "before" and "after"
            // trigger names and compared with the given name.
            var beforeEvent = list.FirstOrDefault(e => EventHelper.getNameBefore(e.eventName) == triggerTimeName
            || e.obsoleteNames != null
                && e.obsoleteNames.Any(n => EventHelper.getNameBefore(n) == triggerTimeName));
            var afterEvent = list.FirstOrDefault(e => EventHelper.getNameAfter(e.eventName) == triggerTimeName
            || e.obsoleteNames != null
                && e.obsoleteNames.Any(n => EventHelper.getNameAfter(n) == triggerTimeName));

            // A before match is preferred. An after match is used only when no definition has a
            // matching before name, and null is returned when neither matches.
            if (beforeEvent != null)
                return new EventTriggerTime(beforeEvent, EventTriggerTimeType.before);
            if (afterEvent != null)
                return new EventTriggerTime(afterEvent, EventTriggerTimeType.after);
            return null;
        }

        public static EventTriggerTime[] getEventTriggerTimes(this IEnumerable<EventDefine> list) {
            var triggerTimes = new List<EventTriggerTime>();
            foreach (var eventDefine in list) {
                // Each definition gives two entries, before then after. For definition k, index 2k
                // is its before time and 2k+1 its after time.
                triggerTimes.Add(new EventTriggerTime(eventDefine, EventTriggerTimeType.before));
                triggerTimes.Add(new EventTriggerTime(eventDefine, EventTriggerTimeType.after));
            }
            return triggerTimes.ToArray();
        }

        /// <returns>替换过前缀的事件名数组</returns>
        public static string[] getEventTypeNamesForEditor(this IEnumerable<EventDefine> list, MainManager main) {
            var eventManager = main.eventManager;
            // Names come back in the same order as the definitions, so an index in this array
            // matches one in getEventTypeNames.
            return list.Select(e => eventManager.translateEventDefineNameForEditor(e)).ToArray();
        }

        public static int getEventTriggerTimeIndex(this IEnumerable<EventTriggerTime> list, EventTriggerTime triggerTime) {
            int index = 0;
            foreach (var item in list) {
                // Compared with the == operator on EventTriggerTime. Returns -1 if no item
                // matches.
                if (item == triggerTime)
                    return index;
                index++;
            }
            return -1;
        }

        public static string[] getEventTriggerTimeNames(this IEnumerable<EventTriggerTime> list) {
            return list.Select(e => e.getTimeName()).ToArray();
        }

        /// <returns>替换过前缀的事件名数组</returns>
        public static string[] getEventTriggerTimeNamesForEditor(this IEnumerable<EventTriggerTime> list, MainManager main) {
            var eventManager = main.eventManager;
            return list.Select(e => eventManager.translateEventTriggerTimeNameForEditor(e)).ToArray();
        }
    }
}
