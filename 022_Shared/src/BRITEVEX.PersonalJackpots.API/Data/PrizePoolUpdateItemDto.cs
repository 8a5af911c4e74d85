/*
 * An update for one prize pool, giving its id and new amount.
 */
using Newtonsoft.Json;
using BRITEVEX.PersonalJackpots.API.Converters;

namespace BRITEVEX.PersonalJackpots.API.Data
{
    /// <summary>
    /// The attribute sends deserialization through PrizePoolUpdateItemDtoConverter.
    /// </summary>
    [JsonConverterAttribute(typeof(PrizePoolUpdateItemDtoConverter))]
    public class PrizePoolUpdateItemDto
    {
        public string id;
        public PersonalJackpotsType amount;
    }
}
