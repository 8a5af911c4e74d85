/*
 * A mission step filled by StepDtoConverter, which picks the class for data from type and stores
 * the result in data.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    [JsonConverter(typeof(Converters.StepDtoConverter))]
    public class StepDto
    {
        public long id;
        public int position;
        public string name;
        public AdventuresStepType type;
        public object data;
    }
}

#pragma warning restore 1591
