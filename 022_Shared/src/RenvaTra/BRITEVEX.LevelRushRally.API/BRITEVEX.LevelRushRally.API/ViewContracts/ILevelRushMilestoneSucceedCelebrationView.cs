/*
 * Celebration view contract: sets the header text, milestone number and a milestone view as the
 * reward, returns header texts, and raises OnNextClicked.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.LevelRushRally.API.ViewContracts
{
    public interface ILevelRushMilestoneSucceedCelebrationView
    {
        void SetHeaderText(string text);
        void SetReward(ILevelRushRallyArenaMilestoneView node);
        void SetMilestoneNumber(string number);
        List<string> GetHeaderTexts();
        event Action OnNextClicked;
    }
}
