/*
 * One prize pool entry: an expression key, a pool type and its amount.
 */
using Newtonsoft.Json;
using BRITEVEX.PersonalJackpots.API.Converters;

namespace BRITEVEX.PersonalJackpots.API.Data
{
    /// <summary>
    /// The attribute sends deserialization through PrizePoolInfoDtoConverter rather than the
    /// default field mapping.
    /// </summary>
    [JsonConverterAttribute(typeof(PrizePoolInfoDtoConverter))]
    public class PrizePoolInfoDto
	{
        public string expKey;
        public string prizePoolType;
        public PersonalJackpotsType value;
	}
}
