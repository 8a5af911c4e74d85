/*
 * Decision view contract with Ballinko and keep-spinning events, a multiplier string, a milestone
 * view reward and booster state.
 */
using System;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushMilestoneSucceedDecisionView
    {
        event Action PlayBallinkoClicked;
        event Action KeepSpinningClicked;

        void SetMultiplier(string multiplierTxt);
        void SetReward(ILevelRushRallyArenaMilestoneView card);
        void SetBoosterActive(bool active);
    }
}
