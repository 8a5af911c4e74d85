/*
 * Async contract returning three DTOs: club data, exchange-rate data for a passed array of payment
 * values, and tooltip config.
 */
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API
{
    public interface ISlotoClubApi
    {
        Task<SlotoClubDataDto> GetSlotoClubData();

        Task<SlotoClubExchangeRateDto> GetSlotoClubExchangeRateData(double[] payments);

        Task<SlotoClubTooltipConfigDto> GetTooltipConfigData();
    }
}
