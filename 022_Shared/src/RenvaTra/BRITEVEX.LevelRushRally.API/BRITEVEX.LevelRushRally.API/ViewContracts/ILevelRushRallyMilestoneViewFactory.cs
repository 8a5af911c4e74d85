/*
 * Factory contract that, for a challenge id and milestone index, creates either a full milestone
 * view or only its content view, each wrapped in LevelRushMilestoneViewResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyMilestoneViewFactory
    {
        Task<LevelRushMilestoneViewResult<ILevelRushRallyArenaMilestoneView>> CreateMilestoneView(
            string challengeId, int milestoneIndex, CancellationToken cancellationToken = default(CancellationToken),
            bool setupBallinkoIndication = false, bool showNextIndex = false);
        
        /// <summary>
        /// Unlike CreateMilestoneView, this has no Ballinko indication flag.
        /// </summary>
        Task<LevelRushMilestoneViewResult<ILevelRushRallyArenaMilestoneViewContent>> CreateMilestoneContentView(
            string challengeId, int milestoneIndex, CancellationToken cancellationToken = default(CancellationToken), bool showNextIndex = false);
    }
}
