/*
 * Version two bonus game API. Its generic preview and play calls let the caller choose a DTO type
 * derived from the V2 base types, and a game info lookup is also provided; retry defaults to true
 * for all three.
 */
using System.Threading.Tasks;
using BonusGame.Api.Model.Dto;
using BonusGame.Api.Model.Dto.V2;

namespace BonusGame.Api.Service.V2
{
    public interface IBonusGameServiceV2Api
    {
        Task<T> GetGamePreview<T>(string gameUid, bool retry = true) where T : BonusGameApiPreviewV2Dto;
        Task<T> PlayBonusGame<T>(string gameUid, int pickedItemId, bool retry = true) where T : BonusGameApiPlayV2Dto;
        Task<BonusGameApiDescriptionDto> GetBonusGameInfos(string gameType, bool retry = true);
    }
}
