using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Evtero.Json
{
    /// <summary>Reads JSON text into T (Newtonsoft.Json), honouring <see cref="JsonMemberAttribute"/> names.</summary>
    public static class JsonDeserializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new MemberNameResolver() };

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        /// <summary>
        /// Reads a value a server message holds untyped (a feature state's value): JSON text is parsed, an already read
        /// JSON token is converted, anything else is taken through its JSON form.
        /// </summary>
        public static T Deserialize<T>(object value)
        {
            var json = value as string;
            if (json != null)
                return Deserialize<T>(json);
            var token = value as Newtonsoft.Json.Linq.JToken;
            if (token != null)
                return token.ToObject<T>(JsonSerializer.Create(Settings));
            return Deserialize<T>(JsonConvert.SerializeObject(value, Settings));
        }

        private class MemberNameResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                var attribute = member.GetCustomAttribute<JsonMemberAttribute>(true);
                if (attribute != null)
                    property.PropertyName = attribute.Name;
                return property;
            }
        }
    }
}
