/*
 * Reads a mission step whose data shape depends on its type. The type name is read with a
 * StringEnumConverter, then looked up to choose the class that data is deserialized into. Machine
 * steps get a machine id, paystation steps get a reward list, and any other type gets an empty
 * placeholder. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using BRITEVEX.Adventures.API.Dto.FullInfo;

namespace BRITEVEX.Adventures.API.Dto.Converters
{
    internal class StepDtoConverter : JsonConverter
    {
        /// <summary>
        /// Types not listed here fall back to AdventureUnknownStepDataDto in GetStepType.
        /// </summary>
        private static readonly Dictionary<AdventuresStepType, Type> TypeRegistry =
            new Dictionary<AdventuresStepType, Type>
            {
                {AdventuresStepType.Machine, typeof(AdventureMachineStepDataDto)},
                {AdventuresStepType.Paystation, typeof(AdventurePaystationStepDataDto)},
            };

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException("This method not supported for this class");
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var jo = JObject.Load(reader);
            var stringEnumConverter = new StringEnumConverter();
            // StringEnumConverter.ReadJson expects a reader already positioned on the value, so a
            // fresh reader over the type token is advanced once with Read before it is used.
            var typeReader = jo.GetValue("type").CreateReader();
            typeReader.Read();
            var stepDto = new StepDto
            {
                id = jo.Value<long>("id"),
                position = jo.Value<int>("position"),
                name = jo.Value<string>("name"),
                type = (AdventuresStepType) stringEnumConverter.ReadJson(typeReader,
                    typeof(AdventuresStepType), null, serializer)
            };

            var type = GetStepType(stepDto.type);
            // For paystation steps the rewards array holds AdventuresRewardDto items, so this call
            // runs AdventureRewardsDtoConverter on each of them.
            stepDto.data = jo.GetValue("data").ToObject(type);

            return stepDto;
        }

        public override bool CanConvert(Type objectType)
        {
            var typeInfo = objectType.GetTypeInfo();

            return typeInfo.IsSubclassOf(typeof(StepDto));
        }

        public override bool CanWrite => false;

        private static Type GetStepType(AdventuresStepType stepType)
        {
            return !TypeRegistry.TryGetValue(stepType, out var type) ?
                typeof(AdventureUnknownStepDataDto) :
                type;
        }
    }
}
