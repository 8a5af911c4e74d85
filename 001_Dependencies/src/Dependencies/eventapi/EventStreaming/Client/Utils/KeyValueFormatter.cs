/*
 * Converts an event object to a string map. Dictionaries pass through unchanged, EventStreamEvent
 * converts itself, and other objects are read field by field through reflection, with field lists
 * cached per type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EventStreaming.Utils
{
    internal class KeyValueFormatter
    {
        public Dictionary<string, string> ToKeyValuePairs(object request)
        {
            if (request is Dictionary<string, string> dict)
                return dict;
            if (request is EventStreamEvent kvEvent)
                return kvEvent.ToKeyValuePairs();

            var type = request.GetType();
            FieldInfo[] fields;
            // The cache is shared across calls, so reads and fills happen under _lock.
            lock (_lock)
                if (!_cache.TryGetValue(type, out fields))
                    _cache[type] = fields = type.GetRuntimeFields().ToArray();
            var result = new Dictionary<string, string>(fields.Length);
            foreach (var field in fields)
            {
                var value = field.GetValue(request);
                // Enums are written as their integer value, so a member equal to 2 becomes "2".
                // Null fields keep a null entry, which GetEventModel skips.
                if (field.FieldType.GetTypeInfo().IsEnum)
                    result[field.Name] = ((int)value).ToString();
                else if (value != null)
                    result[field.Name] = value.ToString();
                else
                    result[field.Name] = null;
            }

            return result;
        }

        private Dictionary<Type, FieldInfo[]> _cache = new Dictionary<Type, FieldInfo[]>();
        private readonly object _lock = new object();
    }
}
