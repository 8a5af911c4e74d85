/*
 * Async fetches of club data: the combined model repository, the raw club DTO, exchange rates for
 * an array of payments, and config data. GetSlotoClubConfigData returns a plain Task, so it hands
 * back no value.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Shared.SlotoClub.Service
{
    public interface ISlotoClubDataService
    {
        Task<ISlotoClubModelRepository> GetSlotoClubModelRepository();

        Task<SlotoClubDataDto> GetSlotoClubData();

        Task<SlotoClubExchangeRateDto> GetSlotoClubExchangeRateData(double[] payments);

        Task GetSlotoClubConfigData();
    }
}
