/*
 * Wraps a Newtonsoft JArray as an IJsonArray through the JsonToken base, with an internal
 * constructor.
 */
using JsonParser.Contract;
using Newtonsoft.Json.Linq;

namespace JsonParser.Implementation
{
    public class JsonArray : JsonToken, IJsonArray
    {
        internal JsonArray(JArray token) : base(token)
        {
        }
    }
}
