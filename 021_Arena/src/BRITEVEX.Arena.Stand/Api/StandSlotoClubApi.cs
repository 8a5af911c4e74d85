/*
 * Stand-mode club data provider. Each query returns a completed task holding a freshly
 * constructed, default-valued DTO, and the payments passed to the exchange-rate query are not
 * read.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Arena.Stand.Api
{
    public class StandSlotoClubApi : ISlotoClubApi
    {
        public Task<SlotoClubDataDto> GetSlotoClubData()
        {
            return Task.FromResult(new SlotoClubDataDto());
        }
        
        public Task<SlotoClubExchangeRateDto> GetSlotoClubExchangeRateData(double[] payments)
        {
            return Task.FromResult(new SlotoClubExchangeRateDto());
        }
        
        public Task<SlotoClubTooltipConfigDto> GetTooltipConfigData()
        {
            return Task.FromResult(new SlotoClubTooltipConfigDto());
        }
    }
}
