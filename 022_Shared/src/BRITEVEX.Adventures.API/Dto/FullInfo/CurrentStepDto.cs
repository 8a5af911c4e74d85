/*
 * The step the user is on, with its achievements and a status read from the enum member's name
 * string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class CurrentStepDto
    {
        public long id;
        public AchievementDto[] achievements;
        [JsonConverter(typeof(StringEnumConverter))]
        public AdventuresStepStatus status;
    }
}

#pragma warning restore 1591
