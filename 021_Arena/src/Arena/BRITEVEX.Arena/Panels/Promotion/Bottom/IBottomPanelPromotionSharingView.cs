/*
 * Sharing toggle for bottom panel promotions, plus the Hr tooltip share click.
 */
namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    using System;

    public interface IBottomPanelPromotionSharingView
    {
        event Action HrTooltipShareBtnClicked;

        bool IsSharingEnabled { get; set; }
    }
}
