/*
 * Wrapper contract that exposes only GetProgression, the same signature IJackpotApi declares.
 */
using System.Threading.Tasks;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Api.Progression
{
    public interface IJackpotProgressionApiWrapper
    {
        Task<JackpotProgressionInfoResponse> GetProgression();
    }
}
