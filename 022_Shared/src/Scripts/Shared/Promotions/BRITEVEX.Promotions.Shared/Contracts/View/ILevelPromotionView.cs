/*
 * View contract for level promotion badges: show, update and hide methods plus one click event.
 */
using System;

namespace BRITEVEX.Promotions.Contracts.View
{
    public interface ILevelPromotionView
    {
        event Action LevelBoomBoostMeClicked;

        /// <summary>
        /// Takes the multiplier as a double, while the VIP badge takes whole additional percents.
        /// </summary>
        void ShowMultiplyXpBadge(double multiplier);
        void ShowMultiplyXpVipBadge(int additionalPercents);
        void ShowDoubleBoomBadge(string promotionText);
        void ShowLevelUpBadge();
        void ShowLevelBoomBadge();
        void UpdateLevelBoomBadge(string text);

        /// <summary>
        /// The boost-me badge and the boost-me star have separate show and hide calls, so each is
        /// toggled on its own.
        /// </summary>
        void ShowLevelBoomBoostMeBadge();
        void ShowLevelBoomBoostMeStar();

        void HideLevelBoomBoostMeBadge();
        void HideLevelBoomBoostMeStar();

        void HideLevelPromoBadge();

        void ShowSlotoClubMultiplyXpBadge();
    }
}
