/*
 * Version one bonus game API: fetch a game preview, or play a game with a picked item id; retry
 * defaults to true for both.
 */
using BonusGame.Api.Model.Dto.V1;
using System.Threading.Tasks;

namespace BonusGame.Api.Service.V1
{
    public interface IBonusGameServiceV1Api
    {
        Task<BonusGameApiPreviewDto> GetGamePreview(string gameUid, bool retry = true);

        Task<BonusGameApiPlayDto> PlayBonusGame(string gameUid, int pickedItemId, bool retry = true);
    }
}
