/*
 * Top-panel hot-today view: raises a button click, toggles an indication, shows a no-active
 * tooltip, and applies state from an all-star flag.
 */
using System;

namespace BRITEVEX.Arena.Panels.UI.TopPanelViews
{
    public interface IHotTodayView
    {
        event Action HotTodayButtonClicked;
        void ShowHotTodayIndication();
        void HideHotTodayIndication();
        void ShowNoActiveHotTodayInAppTooltip();
        void UpdateHotTodayWithState(bool isAllStar);
    }
}
