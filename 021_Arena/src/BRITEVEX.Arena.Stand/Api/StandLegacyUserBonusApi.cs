/*
 * Stand-mode legacy bonus API. Listing user bonuses always yields an empty array, and collecting a
 * bonus throws NotSupportedException instead of returning a response.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.UserBonuses.API.Legacy;
using BRITEVEX.UserBonuses.API.Legacy.Dto;

namespace BRITEVEX.Arena.Stand.Api
{
    public class StandLegacyUserBonusApi : ILegacyUserBonusApi
    {
        public Task<CollectLegacyBonusResponse> CollectBonus(string bonusId, string bonusType = null)
        {
            throw new NotSupportedException();
        }

        public Task<LegacyBonus[]> GetUserBonuses()
        {
            return Task.FromResult(new LegacyBonus[0]);
        }
    }
}
