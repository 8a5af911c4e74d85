/*
 * Carries only the milestone view to present when a level rush rally challenge succeeds.
 */
namespace BRITEVEX.LevelRushRally.API.ViewContracts.Data
{
    public class LevelRushRallyChallengeSucceedViewData
    {
        public LevelRushRallyChallengeSucceedViewData(ILevelRushRallyArenaMilestoneView milestoneView) => MilestoneView = milestoneView;
        
        public ILevelRushRallyArenaMilestoneView MilestoneView { get; }
    }
}
