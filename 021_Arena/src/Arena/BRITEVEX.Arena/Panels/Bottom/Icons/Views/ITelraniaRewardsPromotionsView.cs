/*
 * Rewards icon promotion view that raises share and indication clicks, shows a status boost or
 * double SP badge, and can hide the badge.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    using System;

    public interface ITelraniaRewardsPromotionsView
    {
        event Action ShareRewardsClicked;

        event Action PromoIndicationClicked;

        void ShowStatusBoostBadge();

        void ShowDoubleSpBadge();

        void HideBadge();
    }
}
