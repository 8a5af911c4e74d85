/*
 * Stand-mode user bonus API with no bonuses. The list query yields an empty array, while single
 * and batch collection both throw NotSupportedException, so callers must not collect in this mode.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.UserBonuses.API.Frontend;
using BRITEVEX.UserBonuses.API.Frontend.Dto;

namespace BRITEVEX.Arena.Stand.Api
{
    public class StandUserBonusApi : IUserBonusApi
    {
        public Task<CollectUserBonusResponseDto> CollectBonus(string bonusId)
        {
            throw new NotSupportedException();
        }

        public Task<UserBonusDto[]> GetUserBonuses()
        {
            return Task.FromResult(new UserBonusDto[0]);
        }

        public Task<BatchCollectUserBonusResponseDto> BatchCollect(string[] bonusId)
        {
            throw new NotSupportedException();
        }
    }
}
