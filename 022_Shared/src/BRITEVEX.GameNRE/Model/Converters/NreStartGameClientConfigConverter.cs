/*
 * Reads and writes NreStartGameClientConfig as a flat JSON object whose property names become keys
 * of its Groups dictionary. Every property is kept. Only MinTotalBetGroups becomes typed
 * NreMinTotalBetGroup objects, and the rest are deserialized as plain objects with the same
 * serializer. Writing emits each bet group as its bare Ranges array, a shape ReadMinTotalBetGroups
 * accepts back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.GameNRE.Model.NreClientConfig;
using BRITEVEX.GameNRE.Model.NreClientConfig.MinTotalBetGroups;

namespace BRITEVEX.GameNRE.Model.Converters
{
    public class NreStartGameClientConfigConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(NreStartGameClientConfig);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var groups = new Dictionary<string, object>();
            foreach (var property in JObject.Load(reader).Properties())
            {
                // The property name match is exact and case-sensitive, unlike the lookup of
                // "ranges" below.
                groups[property.Name] = property.Name == ClientConfigType.MinTotalBetGroups
                    ? ReadMinTotalBetGroups(property.Value, serializer)
                    : property.Value.ToObject<object>(serializer);
            }
            return new NreStartGameClientConfig(groups);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var config = (NreStartGameClientConfig)value;
            writer.WriteStartObject();
            foreach (var group in config.Groups)
            {
                writer.WritePropertyName(group.Key);
                var betGroups = group.Value as NreMinTotalBetGroup[];
                // Bet groups lose their wrapper object, so [{ranges:[…]}] read in becomes [[…]]
                // written out. Any other value is serialized unchanged.
                serializer.Serialize(writer, betGroups != null ? betGroups.Select(g => g.Ranges).ToArray() : group.Value);
            }
            writer.WriteEndObject();
        }

        private static NreMinTotalBetGroup[] ReadMinTotalBetGroups(JToken token, JsonSerializer serializer)
        {
            var groups = token as JArray;
            // A non-array value, including JSON null, reads as an empty group array.
            if (groups == null)
                return new NreMinTotalBetGroup[0];
            return groups.Select(group =>
            {
                // Each element may be an object holding "ranges" in any case, or the ranges array
                // itself. An object without that property gives a group with no ranges.
                var ranges = group is JObject ? ((JObject)group).GetValue("ranges", StringComparison.OrdinalIgnoreCase) : group;
                return new NreMinTotalBetGroup(ranges == null ? new NreMinTotalBetRange[0] : ranges.ToObject<NreMinTotalBetRange[]>(serializer));
            }).ToArray();
        }
    }
}
