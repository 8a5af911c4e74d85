/*
 * Turns an object into a string-to-string map of its field values, using reflection and caching
 * each type's field list. A Dictionary<string,string> is returned unchanged as the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SYDENOR.Common.Utils
{
    public class KeyValueFormatter
    {
        /// <summary>
        /// Filled lazily per runtime type, so the reflection lookup of fields runs once per type.
        /// </summary>
        Dictionary<System.Type, FieldInfo[]> _cache = new Dictionary<System.Type, FieldInfo[]>();

        public Dictionary<string, string> ToKeyValuePairs(object request)
        {
            var dictionaryRequest = request as Dictionary<string, string>;
            if (dictionaryRequest != null)
                return dictionaryRequest;

            Type type = request.GetType();
            FieldInfo[] fields;
            // GetRuntimeFields also returns non-public and inherited fields, so all of them end up
            // as keys.
            if (!_cache.TryGetValue(type, out fields))
                _cache[type] = fields = type.GetRuntimeFields().ToArray();

            var output = new Dictionary<string, string>(fields.Length);
            foreach (var field in fields)
            {
                var value = field.GetValue(request);
                // Enum fields are written as their integer value, so a member with value 2 becomes
                // "2"; null non-enum fields are left out of the map.
                if (field.FieldType.GetTypeInfo().IsEnum)
                    output[field.Name] = ((int) value).ToString();
                else
                {
                    if (value != null)
                        output[field.Name] = value.ToString();
                }

            }
            return output;
        }
    }
}
