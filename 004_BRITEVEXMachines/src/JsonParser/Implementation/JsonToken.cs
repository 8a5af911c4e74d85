/*
 * Read-only wrapper that exposes a Newtonsoft JToken through the IJsonToken contract: indexing,
 * enumeration, conversion and text output. Wrap is the factory, choosing JsonObject for objects,
 * JsonArray for arrays and this class for any other token. The indexer and the enumerator send
 * every child back through Wrap, so nested values stay wrapped. The nested converter lets
 * Newtonsoft write a wrapper as its underlying token and read JSON back into a wrapper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JsonParser.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JsonParser.Implementation
{
    [JsonConverter(typeof(Converter))]
    public class JsonToken : IJsonToken
    {
        /// <summary>
        /// Underlying token; the object wrapper casts it back to JObject, and the converter writes
        /// it out directly.
        /// </summary>
        protected readonly JToken Token;

        protected JsonToken(JToken token)
        {
            Token = token;
        }

        public static IJsonToken Wrap(JToken token)
        {
            if (token == null)
                return null;
            if (token is JObject jObject)
                return new JsonObject(jObject);
            if (token is JArray jArray)
                return new JsonArray(jArray);
            return new JsonToken(token);
        }

        public IJsonToken this[object key]
        {
            get
            {
                if (Token is JObject jObject)
                    return Wrap(jObject[System.Convert.ToString(key, CultureInfo.InvariantCulture)]);
                if (Token is JArray jArray)
                {
                    // Array keys go through Convert.ToInt32, which throws for a key it cannot
                    // convert; an index outside 0..Count-1 gives null instead of throwing.
                    var index = System.Convert.ToInt32(key, CultureInfo.InvariantCulture);
                    return index >= 0 && index < jArray.Count ? Wrap(jArray[index]) : null;
                }
                return null;
            }
        }

        public T ToObject<T>()
        {
            // When object is requested for a primitive, the value held inside the JValue is
            // returned as it is, without a Newtonsoft conversion.
            if (typeof(T) == typeof(object) && Token is JValue value)
                return (T)value.Value;
            return Token.ToObject<T>();
        }

        public IEnumerator<IJsonToken> GetEnumerator()
        {
            // Objects yield their property values rather than the JProperty entries that
            // Children() would give, so both object and array wrappers enumerate plain values.
            var items = Token is JObject jObject ? jObject.Properties().Select(p => p.Value) : Token.Children();
            return items.Select(Wrap).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            if (Token is JValue value)
                return value.Value == null ? string.Empty : value.ToString(CultureInfo.InvariantCulture);
            return Token.ToString(Formatting.None);
        }

        private class Converter : JsonConverter
        {
            public override bool CanConvert(System.Type objectType) => typeof(JsonToken).IsAssignableFrom(objectType);

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => ((JsonToken)value).Token.WriteTo(writer);

            public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer) => Wrap(JToken.Load(reader));
        }
    }
}
