/*
 * Async contract that fetches a preview model and a play model for an ace game by string id.
 */
using BRITEVEX.SlotoCards.API.Model;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Collectibles.Service
{
    public interface IAceGamesService
    {
        Task<AceMiniGamePreviewModel> GetAceGamePreview(string gameId);

        Task<AceMiniGamePlayModel> PlayAceGame(string gameId);
    }
}
