/*
 * Milestone view contract with a settable position, landing and appearing triggers, enable and
 * disable animations, and three screen-state switches.
 */
using Evtero;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushRallyArenaMilestoneView
    {
        Vector2D Position { get; set; }

        void TriggerLanding();
        
        void TriggerAppearing();

        void AnimateEnabledState();

        void AnimateDisableState();


        void ArenaChallengeState();

        void MilestoneSucceedCelebrationState();
        
        void MilestoneSucceedDecisionState();
    }
}
