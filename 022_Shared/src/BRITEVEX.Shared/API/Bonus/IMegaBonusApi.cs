/*
 * Async mega bonus calls keyed by BonusType: read values, spin, and collect by bonus id with a
 * page-liked flag.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.Bonus
{
    public interface IMegaBonusApi
    {
        Task<CollectMegaBonusResponse> CollectMegaBonus(bool isPageLiked, long bonusId, BonusType bonusType);

        Task<SpinMegaBonusResponse> SpinMegaBonus(BonusType bonusType);

        Task<MegaBonusValuesResponse> GetMegaBonus(BonusType bonusType);
    }
}
