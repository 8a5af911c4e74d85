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
