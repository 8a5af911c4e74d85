/*
 * Top panel rewards view: it applies the social view for a loyalty status and maintenance flag,
 * applies an inactive view, or hides the indication, and it raises StatusClicked.
 */
namespace BRITEVEX.Arena.Panels.UI.TopPanelViews
{
    using System;

    using BRITEVEX.Trs.API.Model.Loyalty;

    public interface ITotalRewardsView
    {
        event Action StatusClicked;

        void ApplyTotalRewardsSocialView(
            LoyaltyStatus status, bool isMaintenance);

        void ApplyTotalRewardsSocailInactiveView();

        void HideTopPanelRewardsIndication();
    }
}
