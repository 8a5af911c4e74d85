/*
 * View contract for a level rush indication: show with optional animation, hide, levels left and a
 * time-left string.
 */
using System;

namespace BRITEVEX.Promotions.Contracts.View
{
    public interface ILevelRushPromotionView
    {
        event Action RushIndicationClicked;

        void ShowLevelRushIndication(bool isShowAnimation);

        void HideLevelRushIndication();

        void UpdateLevelsToFinish(int levelsToFinish);

        void UpdateTimeLeft(string timeLeft);
    }
}
