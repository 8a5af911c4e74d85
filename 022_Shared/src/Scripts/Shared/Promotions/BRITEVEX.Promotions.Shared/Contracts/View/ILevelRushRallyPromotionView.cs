/*
 * View contract for a rally indication: levels left, float progress, a timer string, a progress
 * activity toggle and a click event.
 */
using System;

namespace BRITEVEX.Promotions.Contracts.View
{
    public interface ILevelRushRallyPromotionView
    {
        event Action RushRallyIndicationClicked;

        void ShowLevelRushRallyIndication(bool isShowAnimation);

        void HideLevelRushRallyIndication();

        void UpdateLevelsToFinishRally(int levelsToFinish);

        void SetLevelRashRallyProgress(float progress);

        void SetLevelRushRallyTimer(string timerStr);

        void SetRallyProgressActivity(bool enabled);
    }
}
