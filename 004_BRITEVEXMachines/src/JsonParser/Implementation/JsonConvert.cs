/*
 * Thin static helpers over Newtonsoft. Text is passed straight to Newtonsoft for typed or
 * anonymous-type deserialization, and any object can be turned into one of this library's
 * IJsonToken wrappers.
 */
using JsonParser.Contract;
using Newtonsoft.Json.Linq;

namespace JsonParser.Implementation
{
    public static class JsonConvert
    {
        public static T DeserializeObject<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }

        public static T DeserializeAnonymousType<T>(string json, T anonymousTypeObject)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeAnonymousType(json, anonymousTypeObject);
        }

        public static IJsonToken ConvertObject(object value)
        {
            // Null comes back as null, and an existing IJsonToken comes back unchanged, so
            // converting a value twice never wraps it twice; only other values are serialized with
            // JToken.FromObject.
            if (value == null || value is IJsonToken)
                return (IJsonToken)value;
            return JsonToken.Wrap(value as JToken ?? JToken.FromObject(value));
        }

        public static T ConvertObject<T>(object value) where T : class, IJsonToken
        {
            // The as cast gives null instead of throwing when the wrapper is not a T, for example
            // when an array value is requested as an object.
            return ConvertObject(value) as T;
        }
    }
}
