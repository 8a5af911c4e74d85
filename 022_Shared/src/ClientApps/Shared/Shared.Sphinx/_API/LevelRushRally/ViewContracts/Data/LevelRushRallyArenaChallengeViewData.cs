/*
 * Read-only view data for the arena challenge screen. Every value except the milestone view
 * arrives as a preformatted string: the level to reach, the milestone time, the booster multiplier
 * and the booster time. Formatting therefore happens before construction, and the view only
 * displays these values.
 */
namespace BRITEVEX.LevelRushRally.API.ViewContracts.Data
{
    public class LevelRushRallyArenaChallengeViewData
    {
        public LevelRushRallyArenaChallengeViewData(string reachLevel, ILevelRushRallyArenaMilestoneView milestoneView, string milestoneTime, string boosterMultiplier, string boosterTime)
        {
            ReachLevel = reachLevel;
            MilestoneView = milestoneView;
            MilestoneTime = milestoneTime;
            BoosterMultiplier = boosterMultiplier;
            BoosterTime = boosterTime;
        }
        
        public string ReachLevel { get; }
        public ILevelRushRallyArenaMilestoneView MilestoneView { get; }
        public string MilestoneTime { get; }
        public string BoosterMultiplier { get; }
        public string BoosterTime { get; }
    }
}
