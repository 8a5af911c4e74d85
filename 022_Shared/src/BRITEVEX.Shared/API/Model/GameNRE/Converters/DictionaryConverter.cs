/*
 * Turns arbitrary JSON into plain CLR values (nested string-keyed dictionaries, object arrays and
 * primitives) for fields typed as object[] or as a string/object dictionary. Reading loads the
 * whole token, flattens it with ToPlain, then reshapes it to the requested kind. Writing ignores
 * the passed serializer and uses a fresh default one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Shared.API.Model.GameNRE.Converters
{
    public class DictionaryConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matches exactly object[], or any type assignable to IDictionary<string, object>.
            return objectType == typeof(object[]) || typeof(IDictionary<string, object>).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            if (token.Type == JTokenType.Null)
                return null;

            // From here value can be a Dictionary<string, object>, an object[] or a JValue's raw
            // value, never a JToken.
            var value = ToPlain(token);
            if (objectType.IsArray)
            {
                var dictionary = value as Dictionary<string, object>;
                // An object becomes its values ordered by numeric key. An array passes through
                // unchanged. A scalar is wrapped, so 5 reads as [5].
                return dictionary != null ? OrderedByIndex(dictionary) : value as object[] ?? new[] { value };
            }

            // An array read into a dictionary target is keyed by invariant index strings, so [a,b]
            // becomes {"0":a,"1":b}. A scalar falls through to an empty dictionary.
            var array = value as object[];
            if (array != null)
                return array.Select((v, i) => new KeyValuePair<string, object>(i.ToString(CultureInfo.InvariantCulture), v))
                    .ToDictionary(p => p.Key, p => p.Value);
            return value as Dictionary<string, object> ?? new Dictionary<string, object>();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes through a serializer from CreateDefault rather than the one passed in, so
            // converters and settings registered on the passed serializer are not used for this
            // value.
            JToken.FromObject(value, JsonSerializer.CreateDefault()).WriteTo(writer);
        }

        private static object[] OrderedByIndex(Dictionary<string, object> dictionary)
        {
            // Keys that parse as integers sort numerically and all others sort last, ordinally.
            // For example {"10":b,"x":a,"2":c,"0":d} gives [d,c,b,a].
            return dictionary
                .OrderBy(p => long.TryParse(p.Key, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index) ? index : long.MaxValue)
                .ThenBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => p.Value)
                .ToArray();
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToArray();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    // Any other token type is cast to JValue, and the cast throws if the token is
                    // not a value.
                    return ((JValue)token).Value;
            }
        }
    }
}
