/*
 * Lotto bonus calls for a given bonus type: collect the hourly bonus, spin, and restore a spin;
 * both spin calls return the same response type.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.LottoBonus;

namespace BRITEVEX.Bonuses.API.Contracts
{
    public interface ILottoBonusApi : IBonusService
    {
        Task<CollectLottoBonusResponse> CollectLottoHourlyBonus(BonusTypeId bonusType);

        Task<SpinLottoBonusResponse> SpinLottoBonus(BonusTypeId bonusType);

        Task<SpinLottoBonusResponse> RestoreSpinLottoBonus(BonusTypeId bonusType);
    }
}
