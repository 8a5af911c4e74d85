/*
 * Serves one fixed personal jackpot state for any key, with empty client info and five jackpots
 * numbered 0 to 4. Each jackpot and its pool type are named "temp" plus the id, and its multiplier
 * is id + 1. Its prize pool and its single pool-data value are both 1234567890, and its total bet
 * is 0. Every call builds these objects afresh.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.PersonalJackpots.API;
using BRITEVEX.PersonalJackpots.API.Data;

namespace BRITEVEX.Arena.GameMode.Stub
{
    public class PersonalJackpotGameModeApi : IPersonalJackpotsApi
    {
        public Task<PersonalJackpotsInfoDto> GetPersonalJackpotsStateByKey(string key)
        {
            return Task.FromResult(new PersonalJackpotsInfoDto
            {
                clientInfo = Array.Empty<ClientInfoItemDto>(),
                jackpots = new[]
                {
                    GetPersonalJackpotItem(0),
                    GetPersonalJackpotItem(1),
                    GetPersonalJackpotItem(2),
                    GetPersonalJackpotItem(3),
                    GetPersonalJackpotItem(4),
                }
            });
        }
        /// <summary>
        /// For jackpotId 2 this gives type "temp2", multiplier 3, and one prizePoolData entry whose
        /// expKey matches the prizePool name used in the expression string.
        /// </summary>
        private PersonalJackpotItemDto GetPersonalJackpotItem(int jackpotId)
        {
            return new PersonalJackpotItemDto
            {
                type = $"temp{jackpotId}",
                prizePool = new PrizePoolItemDto
                {
                    expression = "prizePool+totalBet*multiplier",
                    multiplier = new PersonalJackpotsType(jackpotId + 1),
                    prizePool = new PersonalJackpotsType(1234567890),
                    prizePoolData = new[]
                    {
                        new PrizePoolInfoDto
                        {
                            expKey = "prizePool",
                            prizePoolType = $"temp{jackpotId}",
                            value = new PersonalJackpotsType(1234567890)
                        }
                    },
                    prizePoolType = $"temp{jackpotId}",
                    totalBet = new PersonalJackpotsType(0)
                }
            };
        }
    }
}
