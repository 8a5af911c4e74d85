/*
 * Builds typed objects by reflection from the dictionaries that JSONReader produces. ReadObject
 * creates an instance and walks its fields and writable non-indexed properties. Members marked
 * JSONKey get the key under which the object was found, members marked JSONValue get the value at
 * their name or colon-separated path, and unmarked members are left alone. Convert then shapes
 * each raw value to the member's type, recursing through arrays, lists, dictionaries and nested
 * objects, which pass each dictionary key down to their elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Evtero.JSON
{
    public class JsonDeserializer
    {
        public JsonDeserializer()
        {
        }

        public JsonDeserializer(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }

        public object Deserialize(Dictionary<string, object> json)
        {
            if (Type == null)
                throw new InvalidOperationException("JsonDeserializer has no Type to read");
            return ReadObject(Type, json, null);
        }

        public object Deserialize(Dictionary<string, object> json, string key)
        {
            if (Type == null)
                throw new InvalidOperationException("JsonDeserializer has no Type to read");
            return ReadObject(Type, json, key);
        }

        /// <summary>
        /// Anything other than a dictionary, including arrays and null, gives null instead of an
        /// exception.
        /// </summary>
        public object Deserialize(object json)
        {
            var dict = json as Dictionary<string, object>;
            return dict != null ? Deserialize(dict) : null;
        }

        private static object ReadObject(Type type, IDictionary<string, object> json, string key)
        {
            // Needs a parameterless constructor, which may be non-public. A member marked JSONKey
            // is never read from JSON and keeps its default when no key is passed.
            var result = Activator.CreateInstance(type, true);
            foreach (var member in Members(type))
            {
                var keyAttribute = member.GetCustomAttribute<JSONKeyAttribute>(true);
                if (keyAttribute != null)
                {
                    if (key != null)
                        SetValue(member, result, key);
                    continue;
                }
                var attribute = member.GetCustomAttribute<JSONValueAttribute>(true);
                if (attribute == null)
                    continue;
                var name = attribute.Name ?? member.Name;
                object raw;
                // A missing optional value leaves the member at whatever the constructor set.
                if (!TryGetPath(json, name, out raw))
                {
                    if (attribute.IsRequired)
                        throw new FormatException("Required JSON value '" + name + "' is missing for " + type.Name);
                    continue;
                }
                var memberType = MemberType(member);
                // Hints act before conversion. Array turns a scalar 5 into [5] and leaves lists
                // and objects as they are; Int turns a scalar such as the string "12" into 12L.
                if (attribute.Type == JSONType.Array && !(raw is IList) && !(raw is IDictionary))
                    raw = new List<object> { raw };
                else if (attribute.Type == JSONType.Int && raw != null && !(raw is IList))
                    raw = System.Convert.ToInt64(raw, CultureInfo.InvariantCulture);
                SetValue(member, result, Convert(raw, memberType, null));
            }
            return result;
        }

        /// <summary>
        /// Tries the whole name as a key first, so a key that itself contains ':' still matches.
        /// Otherwise each segment walks one level down: size:width on {size:{width:4}} gives 4, and
        /// any missing segment or non-object level fails. A key that exists with a null value still
        /// counts as found.
        /// </summary>
        private static bool TryGetPath(IDictionary<string, object> json, string path, out object value)
        {
            if (json.TryGetValue(path, out value))
                return true;
            var parts = path.Split(':');
            object current = json;
            foreach (var part in parts)
            {
                var dict = current as IDictionary<string, object>;
                if (dict == null || !dict.TryGetValue(part, out current))
                {
                    value = null;
                    return false;
                }
            }
            value = current;
            return parts.Length > 1;
        }

        /// <summary>
        /// The order of checks matters. Null becomes the type's default (0 for int, null for
        /// classes). An object target, or a value already of the right type, returns unchanged,
        /// except that a dictionary is rebuilt unless the target is object.
        /// </summary>
        private static object Convert(object raw, Type type, string key)
        {
            if (raw == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(object) || type.IsInstanceOfType(raw) && !(raw is IDictionary<string, object>))
                return raw;

            var nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null)
                return Convert(raw, nullable, key);
            // Enums parse strings case-insensitively, so a lowercase name still matches, and take
            // numbers through long.
            if (type.IsEnum)
            {
                var text = raw as string;
                return text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, System.Convert.ToInt64(raw, CultureInfo.InvariantCulture));
            }
            if (type == typeof(string))
                return System.Convert.ToString(raw, CultureInfo.InvariantCulture);
            // ChangeType converts between numeric types, such as int 3 to 3f, and throws
            // OverflowException when the value does not fit, as 3000000000L into int does.
            if (type.IsPrimitive || type == typeof(decimal))
                return System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);

            var dict = raw as IDictionary<string, object>;
            // Array items may come from a JSON array or from an object's values.
            if (type.IsArray)
            {
                var elementType = type.GetElementType();
                var items = ReadItems(raw, elementType);
                var array = Array.CreateInstance(elementType, items.Count);
                for (var i = 0; i < items.Count; i++)
                    array.SetValue(items[i], i);
                return array;
            }
            if (type.IsGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                var arguments = type.GetGenericArguments();
                // Keys are converted to the key type, such as "7" to int 7, and each value gets
                // its own key so that nested objects can fill JSONKey members.
                if (dict != null && (definition == typeof(Dictionary<,>) || definition == typeof(IDictionary<,>)))
                {
                    var map = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(arguments));
                    foreach (var pair in dict)
                        map[Convert(pair.Key, arguments[0], null)] = Convert(pair.Value, arguments[1], pair.Key);
                    return map;
                }
                // List, IList and IEnumerable targets all become a List<T>; other generic types
                // fall through to object reading or the final FormatException.
                if (definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>))
                {
                    var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(arguments));
                    foreach (var item in ReadItems(raw, arguments[0]))
                        list.Add(item);
                    return list;
                }
            }
            if (dict != null)
                return ReadObject(type, dict, key);
            throw new FormatException("Cannot read JSON value " + raw + " as " + type.Name);
        }

        /// <summary>
        /// An object gives its values, each converted with its key; an array gives its items; a
        /// scalar throws FormatException.
        /// </summary>
        private static List<object> ReadItems(object raw, Type elementType)
        {
            var result = new List<object>();
            var dict = raw as IDictionary<string, object>;
            if (dict != null)
            {
                foreach (var pair in dict)
                    result.Add(Convert(pair.Value, elementType, pair.Key));
                return result;
            }
            var list = raw as IList;
            if (list == null)
                throw new FormatException("Expected a JSON array for " + elementType.Name + "[] but found " + raw);
            foreach (var item in list)
                result.Add(Convert(item, elementType, null));
            return result;
        }

        /// <summary>
        /// Includes public and non-public instance fields plus writable properties without index
        /// parameters.
        /// </summary>
        private static IEnumerable<MemberInfo> Members(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return type.GetFields(flags).Cast<MemberInfo>()
                .Concat(type.GetProperties(flags).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0));
        }

        private static Type MemberType(MemberInfo member)
        {
            var field = member as FieldInfo;
            return field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
        }

        private static void SetValue(MemberInfo member, object target, object value)
        {
            var field = member as FieldInfo;
            if (field != null)
                field.SetValue(target, value);
            else
                ((PropertyInfo)member).SetValue(target, value);
        }
    }
}
