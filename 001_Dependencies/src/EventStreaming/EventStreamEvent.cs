/*
 * Flattens the event into a string dictionary: event_type and Percent first, then Fields, then
 * CustomFields. A later entry with the same key overwrites an earlier one, so a custom field named
 * event_type replaces the base value.
 */
using System.Collections.Generic;

namespace EventStreaming
{
    public class EventStreamEvent : ESEventBase
    {
        public KeyValuePair<string, string>[] Fields;
        public KeyValuePair<string, string>[] CustomFields;

        public EventStreamEvent(string eventType) : base(eventType)
        {
        }

        public Dictionary<string, string> ToKeyValuePairs()
        {
            var result = new Dictionary<string, string>();
            result["event_type"] = event_type;
            // A null Percent is stored as a null value under this key; the key is not left out.
            result["Percent"] = Percent?.ToString();
            Add(result, Fields);
            Add(result, CustomFields);
            return result;
        }

        private static void Add(Dictionary<string, string> result, KeyValuePair<string, string>[] fields)
        {
            if (fields == null)
                return;
            foreach (var field in fields)
                result[field.Key] = field.Value;
        }
    }
}
