/*
 * View data for the arena intro: the milestones to display and their count as a preformatted
 * string. The constructor stores the sequence reference as given rather than copying it.
 */
using System.Collections.Generic;

namespace BRITEVEX.LevelRushRally.API.ViewContracts.Data
{
    public class LevelRushRallyArenaIntroViewData
    {
        public LevelRushRallyArenaIntroViewData(IEnumerable<LevelRushRallyArenaMilestoneViewData> milestones, string milestoneCount)
        {
            Milestones = milestones;
            MilestoneCount = milestoneCount;
        }

        public string MilestoneCount { get; }
        public IEnumerable<LevelRushRallyArenaMilestoneViewData> Milestones { get; }
    }
}
