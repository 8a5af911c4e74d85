/*
 * Confirmation view contract after a milestone: string setters for reward, number and multiplier,
 * a booster flag, and two button events.
 */
using System;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushMilestoneSucceedAreYouSureView
    {
        event Action QuickRallyClicked;
        event Action KeepSpinningClicked;

        void SetReward(string text);
        void SetMilestoneNumber(string number);
        void SetMultiplier(string multiplier);
        void SetBoosterActive(bool active);
    }
}
