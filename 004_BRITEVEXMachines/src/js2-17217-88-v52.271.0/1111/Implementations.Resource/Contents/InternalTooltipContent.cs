/*
 * Tooltip content that resolves its node once, during Initialize, by searching the parent of the
 * "RootHolderV3" node for the resource id.
 */
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Resource {
    public class InternalTooltipContent : TooltipContentBase{
        public InternalTooltipContent(string resourceId) : base(resourceId) { }

        public override void Initialize(TooltipInitializeContext initializeContext) {
            base.Initialize(initializeContext);
            // The base call must come first because it sets the Canvas searched here.
            var rootHolder = Canvas.BfSearch("RootHolderV3").Parent;
            Tooltip = rootHolder.BfSearch<ControlNode>(ResourceId);
        }
    }
}
