/*
 * Asynchronously builds view data for the given milestone indexes of one challenge, with optional
 * cancellation and flags for a Ballinko indication and for showing the next index.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.LevelRushRally.API.ViewContracts.Data
{
    public interface ILevelRushRallyMilestoneViewDataBuilder
    {
        Task<IReadOnlyList<LevelRushRallyArenaMilestoneViewData>> Build(
            string challengeId, IReadOnlyList<int> milestoneIndexes, CancellationToken cancellationToken = default(CancellationToken),
            bool setupBallinkoIndication = false, bool showNextIndex = false);
    }
}
