/*
 * Async calls to collect the hourly bonus and to spin a bonus by kind.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.Bonus
{
    public interface ILottoBonusApi
    {
        Task<CollectHourlyBonusResponse> CollectHourlyBonus();

        Task<SpinBonusResponse> SpinBonus(BonusType bonusType);
    }
}
