/*
 * Minigame contract: create one from a token, list existing ones, and play one by id and version.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiCommunication.Network;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Api
{
    public interface IJackpotMinigameApi
    {
        Task<JackpotCreateMinigameResponse> CreateMinigame(string token);

        Task<IReadOnlyCollection<JackpotGetMinigameResponse>> GetMinigames();

        /// <summary>
        /// Only PlayMinigame wraps its response in UniformResponse.
        /// </summary>
        Task<UniformResponse<JackpotPlayMinigameResponse>> PlayMinigame(long minigameId, string version);
    }
}
