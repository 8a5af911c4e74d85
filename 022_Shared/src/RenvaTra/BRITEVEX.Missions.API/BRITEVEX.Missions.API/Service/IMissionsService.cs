/*
 * Asynchronous mission contract that fetches one milestone's progress by feature, mission and
 * milestone ids. The cancellation token has no default, so callers must pass one.
 */
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Missions.API.Models;

namespace BRITEVEX.Missions.API.Service
{
    public interface IMissionsService
    {   
        /// <summary>
        /// Gets MilestoneProgress for params
        /// </summary>
        /// <returns>MilestoneProgress</returns>
        Task<MilestoneProgressModel> GetMilestoneProgressAsync(string featureId, string missionId, string milestoneId, CancellationToken cancellationToken);
    }
}
