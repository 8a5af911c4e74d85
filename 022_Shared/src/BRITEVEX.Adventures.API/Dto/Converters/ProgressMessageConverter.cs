/*
 * Reads an adventure progress message in which userState and goal arrive as JSON encoded inside
 * string fields. Each of these strings is parsed a second time into its object before the message
 * is built. Writing is not supported.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Adventures.API.Dto.Converters
{
    internal class ProgressMessageConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException("This method not supported for this class");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var jo = JObject.Load(reader);

            return new AdventureProgressMessage
            {
                ruleId = jo.Value<long>("ruleId"),
                userState = JObject.Parse(jo.Value<string>("userState")).ToObject<UserState>(),
                goal = JObject.Parse(jo.Value<string>("goal")).ToObject<Goal>(),
                goalAchieved = jo.Value<bool>("goalAchieved"),
            };
        }

        public override bool CanConvert(Type objectType)
        {
            var typeInfo = objectType.GetTypeInfo();

            return typeInfo.IsSubclassOf(typeof(AdventureProgressMessage));
        }

        public override bool CanWrite => false;
    }
}
