/*
 * Tooltip content whose node is found lazily under the "BottomPanelHolder" node on first access
 * and then cached, so Initialize must have set Canvas before the first read.
 */
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Resource {
    public class BottomPanelTooltipContent : TooltipContentBase {
        protected override ControlNode Tooltip {
            get {
                if (TooltipContent == null) {
                    var holder = Canvas.BfSearch("BottomPanelHolder");
                    TooltipContent = holder.BfSearch<ControlNode>(ResourceId);
                }

                return TooltipContent;
            }
        }

        public BottomPanelTooltipContent(string resourceId) : base(resourceId) {}
    }
}
