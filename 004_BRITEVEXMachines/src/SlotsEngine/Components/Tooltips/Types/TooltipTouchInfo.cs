/*
 * Pairs a tooltip with its id for the touch solver; entries are created only for tooltips that
 * close on being touched.
 */
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Types
{
    public class TooltipTouchInfo
    {
        public readonly string Id;
        public readonly ITooltip Tooltip;
        
        public TooltipTouchInfo(string id, ITooltip tooltip)
        {
            Id = id;
            Tooltip = tooltip;
        }
    }
}
