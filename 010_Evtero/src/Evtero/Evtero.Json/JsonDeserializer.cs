/*
 * Deserializes JSON with Json.NET using shared settings. Their contract resolver gives any field
 * or property marked with JsonMemberAttribute the attribute's name, for both reading and writing.
 */
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Evtero.Json
{
    public static class JsonDeserializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new MemberNameResolver() };

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public static T Deserialize<T>(object value)
        {
            var json = value as string;
            if (json != null)
                return Deserialize<T>(json);
            // A JToken is converted directly, with a serializer built from the same settings, so
            // renamed members still bind.
            var token = value as Newtonsoft.Json.Linq.JToken;
            if (token != null)
                return token.ToObject<T>(JsonSerializer.Create(Settings));
            // Any other object is round-tripped: it is serialized and parsed again with the same
            // settings, so a member written under its attribute name is read back under that name.
            return Deserialize<T>(JsonConvert.SerializeObject(value, Settings));
        }

        private class MemberNameResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                var attribute = member.GetCustomAttribute<JsonMemberAttribute>(true);
                // Members without the attribute keep the name the default resolver gives them.
                if (attribute != null)
                    property.PropertyName = attribute.Name;
                return property;
            }
        }
    }
}
