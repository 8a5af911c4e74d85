/*
 * Holds one jackpot's prize pool: its type, expression, pool amount, total bet, multiplier and
 * per-key entries. Deserialization goes through PrizePoolItemDtoConverter. ToString gives a
 * one-line summary for logs.
 */
using Newtonsoft.Json;
using BRITEVEX.PersonalJackpots.API.Converters;

namespace BRITEVEX.PersonalJackpots.API.Data
{
    [JsonConverterAttribute(typeof(PrizePoolItemDtoConverter))]
    public class PrizePoolItemDto
    {
        public string prizePoolType;
        public string expression;
        public PersonalJackpotsType prizePool;
        public PersonalJackpotsType totalBet;
        public PersonalJackpotsType multiplier;
        public PrizePoolInfoDto[] prizePoolData;
        
        public override string ToString()
        {
            // A missing prize pool prints as 0.
            long prizePoolValue = prizePool == null ? 0 : prizePool.Value;
            // Example: pool 500, bet 100, multiplier 2 and one entry with key "a" and value 10
            // give "prizePool=500 totalBet=100 multiplier=2 a=10".
            string toString = string.Format("prizePool={0} totalBet={1} multiplier={2}",
                prizePoolValue,
                totalBet.Value,
                multiplier.Value);
            
            if (prizePoolData != null)
            {
                for (int i = 0; i < prizePoolData.Length; i++)
                {
                    // Each entry adds a space, then key=value, in array order.
                    toString += string.Format(" {0}={1}", prizePoolData[i].expKey, prizePoolData[i].value.Value);
                }
            }

            return toString;
        }
    }
}
