/*
 * Mega bonus calls for a given bonus type, each wrapped in ApiResponse; collecting also takes a
 * page-liked flag and a bonus id, beside spin and value-read calls.
 */
using System.Threading.Tasks;
using ApiCommunication.Network;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.MegaBonus;

namespace BRITEVEX.Bonuses.API.Contracts
{
    public interface IMegaBonusApi
    {
        Task<ApiResponse<CollectMegaBonusResponse>> CollectMegaBonus(bool isPageLiked, long bonusId, BonusTypeId bonusType);

        Task<ApiResponse<SpinMegaBonusResponse>> SpinMegaBonus(BonusTypeId bonusType);

        Task<ApiResponse<MegaBonusValuesResponse>> GetMegaBonus(BonusTypeId bonusType);
    }
}
