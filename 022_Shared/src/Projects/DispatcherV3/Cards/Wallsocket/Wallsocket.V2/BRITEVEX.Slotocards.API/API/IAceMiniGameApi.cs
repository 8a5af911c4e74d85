/*
 * Async calls that list ace mini-games, preview one by game id and play one by game id, each
 * returning its own DTO.
 */
using System.Threading.Tasks;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.API
{
    public interface IAceMiniGameApi
    {
        Task<AceMiniGameListDto> GetAceMiniGamesInfo();

        Task<AceMiniGamePreviewDto> GetAceGamePreviewDto(string gameId);

        Task<AceMiniGamePlayDto> PlayAceGame(string gameId);
    }
}
