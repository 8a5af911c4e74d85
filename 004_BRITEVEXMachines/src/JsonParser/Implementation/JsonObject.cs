/*
 * Wraps a Newtonsoft JObject so its members can be read as name and value pairs of wrapped tokens.
 */
using System.Collections.Generic;
using System.Linq;
using JsonParser.Contract;
using Newtonsoft.Json.Linq;

namespace JsonParser.Implementation
{
    public class JsonObject : JsonToken, IJsonObject
    {
        internal JsonObject(JObject token) : base(token)
        {
        }

        public static IJsonObject FromObject(object value)
        {
            // JObject.FromObject serializes the value and throws when the result is not a JSON
            // object, for example for a number or a list.
            return new JsonObject(JObject.FromObject(value));
        }

        public IEnumerable<IJsonProperty> Properties()
        {
            // Each property value goes through Wrap, so nested objects and arrays come back as
            // their own wrappers, and values are wrapped anew on every enumeration.
            return ((JObject)Token).Properties().Select(p => (IJsonProperty)new Property(p.Name, Wrap(p.Value)));
        }

        private class Property : IJsonProperty
        {
            public Property(string name, IJsonToken value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; }

            public IJsonToken Value { get; }
        }
    }
}
