/*
 * Drives a skip tooltip through the max-bet tooltip interface by sending state events to its node:
 * show on Show, default on Hide.
 */
using Evtero.Events;
using Evtero.Scene.V3;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.UI.Panels
{
    public class SkipTooltip : IMaxBetTooltip
    {
        public const string SkipTooltipName = "skip_tooltip";
        private readonly ControlNode _tooltip;
        public SkipTooltip(ControlNode tooltip)
        {
            _tooltip = tooltip;
        }

        /// <summary>
        /// The value is ignored; the tooltip shows no number.
        /// </summary>
        public void Show(double value)
        {
            _tooltip.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }

        public void Hide()
        {
            _tooltip.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }
    }
}
