/*
 * Event data for bottom-panel placeholders: the view context plus a concurrent map from string
 * keys to placeholder container nodes, both set only in the constructor.
 */
using Core.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.EventBusExtensions.Params.MachineBottomPanel {
    public class BottomPanelPlaceHoldersReadyEventData {
        public readonly IViewContext ViewContext;
        public readonly ConcurrentDictionary<string, ContainerNode> Holders;

        public BottomPanelPlaceHoldersReadyEventData(IViewContext viewContext, ConcurrentDictionary<string, ContainerNode> holders) {
            ViewContext = viewContext;
            Holders = holders;
        }
    }
}
