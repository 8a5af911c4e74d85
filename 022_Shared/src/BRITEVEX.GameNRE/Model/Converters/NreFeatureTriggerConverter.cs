/*
 * Reads and writes NreFeaturesTrigger as JSON. Reading accepts property names in any letter case
 * and treats null properties as absent. It parses winType from a number or a name and converts
 * each element of values to the type ValueTypes lists for that winType. Writing emits fixed
 * camel-case names and writes winType as a number, which the reader accepts back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.GameNRE.Model.Converters
{
    public class NreFeatureTriggerConverter : JsonConverter
    {
        /// <summary>
        /// Element type for the values array of each winType; values of a winType not listed here
        /// keep their raw JSON form when read.
        /// </summary>
        private static readonly Dictionary<FeaturesType, Type> ValueTypes = new Dictionary<FeaturesType, Type>
        {
            { FeaturesType.MiniGame, typeof(int) },
            { FeaturesType.BonusGame, typeof(int) },
            { FeaturesType.FreeSpins, typeof(int) },
            { FeaturesType.NextGameFieldZones, typeof(int) },
            { FeaturesType.FreeSpinsModeId, typeof(int) },
            { FeaturesType.AverageBetId, typeof(int) },
            { FeaturesType.CollectingItem, typeof(int) },
            { FeaturesType.ExternalGame, typeof(NreExternalGameInfo) },
            { FeaturesType.Coins, typeof(double) },
            { FeaturesType.WinMultiplier, typeof(double) },
            { FeaturesType.PrizePool, typeof(double) },
            { FeaturesType.Multiplier, typeof(double) },
            { FeaturesType.MultiplierThreshold, typeof(double) },
            { FeaturesType.ChangeIcon, typeof(NreUpgradeWinInfo) },
            { FeaturesType.ReelStrips, typeof(NreReelStripMessage) },
            { FeaturesType.MoveIcon, typeof(NreMoveIconInfo) },
            { FeaturesType.JackPot, typeof(NreJackPotInfo) },
            { FeaturesType.Checkpoint, typeof(NreCheckpointInfo) },
            { FeaturesType.Combination, typeof(NreCombinationInfo) },
            { FeaturesType.FinishedProgressive, typeof(NreProgressFinishedInfo) },
            { FeaturesType.ProgressReset, typeof(NreProgressReset) },
            { FeaturesType.PrizePoolReset, typeof(NrePrizePoolReset) },
            { FeaturesType.AverageTotalBetReset, typeof(NreAverageTotalBetReset) },
            { FeaturesType.PersonalJackpotWon, typeof(NrePersonalJackpotWon) },
            { FeaturesType.JackpotBetRanges, typeof(NreJackpotBetRanges) },
            { FeaturesType.GameFields, typeof(NreGameFields) },
            { FeaturesType.BingoRandomEvent, typeof(NreBingoRandomEventInfo) },
            { FeaturesType.SuperWin, typeof(NreSuperWin) },
            { FeaturesType.DelayedFreeSpins, typeof(NreDelayedFreeSpinsInfo) },
            { FeaturesType.AppliedRespins, typeof(NreAppliedRespinsInfo) },
            { FeaturesType.SwapIcons, typeof(NreSwapIconInfo) },
        };

        /// <summary>
        /// Applies only to NreFeaturesTrigger itself, not to derived types.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(NreFeaturesTrigger);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields a null trigger rather than an empty one.
            if (reader.TokenType == JsonToken.Null)
                return null;

            var json = JObject.Load(reader);
            // Absent or null ids default to 0, absent strings stay null, and a missing winType
            // falls back to None.
            var trigger = new NreFeaturesTrigger
            {
                TriggerId = Get(json, "triggerId")?.Value<int>() ?? 0,
                TriggerType = Get(json, "triggerType")?.Value<string>(),
                WinType = ReadFeaturesType(Get(json, "winType")),
                TargetId = Get(json, "targetId")?.Value<int>() ?? 0,
                TargetType = Get(json, "targetType")?.Value<string>(),
            };

            Type valueType;
            // None is not in the table, so a missing or unlisted winType leaves valueType null.
            ValueTypes.TryGetValue(trigger.WinType, out valueType);
            var values = Get(json, "values") as JArray;
            // A missing values property gives an empty array, never null. Without a valueType,
            // plain values become their underlying .NET value, for example 3 as a long and "a" as
            // a string. Arrays and objects stay as JToken.
            trigger.Values = values == null
                ? new object[0]
                : values.Select(value => valueType != null ? value.ToObject(valueType, serializer) : (value is JValue plain ? plain.Value : (object)value)).ToArray();
            return trigger;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var trigger = (NreFeaturesTrigger)value;
            writer.WriteStartObject();
            writer.WritePropertyName("triggerId");
            writer.WriteValue(trigger.TriggerId);
            writer.WritePropertyName("triggerType");
            writer.WriteValue(trigger.TriggerType);
            writer.WritePropertyName("winType");
            // Written as its number, so a name read from text comes back as a number on the next
            // round trip.
            writer.WriteValue((int)trigger.WinType);
            writer.WritePropertyName("values");
            // Values go through the serializer, so a null array is written as JSON null and reads
            // back as an empty array.
            serializer.Serialize(writer, trigger.Values);
            writer.WritePropertyName("targetId");
            writer.WriteValue(trigger.TargetId);
            writer.WritePropertyName("targetType");
            writer.WriteValue(trigger.TargetType);
            writer.WriteEndObject();
        }

        private static JToken Get(JObject json, string name)
        {
            // Name lookup ignores letter case, so "TriggerId" and "triggerid" both match.
            var token = json.GetValue(name, StringComparison.OrdinalIgnoreCase);
            // A JSON null is reported as absent, so callers need only one null check.
            return token == null || token.Type == JTokenType.Null ? null : token;
        }

        private static FeaturesType ReadFeaturesType(JToken token)
        {
            if (token == null)
                return FeaturesType.None;
            // Integer tokens are cast without checking that the enum defines the value.
            if (token.Type == JTokenType.Integer)
                return (FeaturesType)token.Value<int>();
            FeaturesType type;
            // Underscores are removed and case is ignored, so "free_spins" parses as FreeSpins;
            // unknown names give None.
            return Enum.TryParse(token.Value<string>().Replace("_", ""), true, out type) ? type : FeaturesType.None;
        }
    }
}
