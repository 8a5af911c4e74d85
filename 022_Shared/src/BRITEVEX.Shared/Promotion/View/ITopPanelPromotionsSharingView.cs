/*
 * Raises an event when a share button is clicked in either of two top-panel windows.
 */
using System;

namespace BRITEVEX.Shared.Promotion.View
{
    public interface ITopPanelPromotionsSharingView
    {
        event Action OnSrWindowShareBtnClicked;
        event Action OnXpPopupShareBtnClicked;
    }
}
