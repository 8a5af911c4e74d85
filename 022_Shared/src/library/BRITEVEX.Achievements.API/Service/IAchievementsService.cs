/*
 * Fetches achievement info asynchronously for an array of ids.
 */
using System.Threading.Tasks;
using BRITEVEX.Achievements.API.Model;

namespace BRITEVEX.Achievements.API.Service
{
    public interface IAchievementsService
    {
        Task<AchievementsInfoModel[]> GetAchievementsInfo(string[] ids);
    }
}
