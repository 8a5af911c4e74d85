/*
 * Asynchronously fetches bonus game descriptions for a game type; retry defaults to true.
 */
using BonusGame.Api.Model.Dto;
using System.Threading.Tasks;

namespace BonusGame.Api.Service.V1
{
    public interface IBonusGameServiceInfoApi
    {
        Task<BonusGameApiDescriptionDto> GetBonusGameInfos(string gameType, bool retry = true);
    }
}
