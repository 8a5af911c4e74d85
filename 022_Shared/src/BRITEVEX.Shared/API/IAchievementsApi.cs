/*
 * Fetches achievement info for a batch of ids in one call.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Achievements;

namespace BRITEVEX.Shared.API
{
    public interface IAchievementsApi
    {
        Task<AchievementInfoDto[]> GetAchievementsInfo(long[] ids);
    }
}
