/*
 * Read-only contract that exposes the arena's milestone views as an enumerable sequence.
 */
using System.Collections.Generic;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyArenaMilestonesView
    {
        IEnumerable<ILevelRushRallyArenaMilestoneView> MilestoneViews { get; }
    }
}
