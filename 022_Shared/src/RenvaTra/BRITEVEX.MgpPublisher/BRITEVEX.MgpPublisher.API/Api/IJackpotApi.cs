/*
 * Jackpot API contract that extends the minigame API with jackpot listing, optionally filtered by
 * a nullable machine id, and progression info.
 */
using System.Threading.Tasks;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Api
{
    public interface IJackpotApi : IJackpotMinigameApi
    {
        Task<JackpotsDto> GetJackpots(
            bool includeStaticData,
            bool includeWinners,
            int? machineId = null);

        Task<JackpotProgressionInfoResponse> GetProgression();
    }
}
