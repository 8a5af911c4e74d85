/*
 * Request published on the event bus so that panel providers can hand content to
 * LeftPanelController. It carries both view contexts, the machine and contest ids, and three
 * callbacks. RegisterPanel and UnregisterPanel report a panel type to the priority organizer, and
 * AddPanel hands over finished panel content for placement on the canvas.
 */
using SYDENOR.Common.UI;
using System;
using BRITEVEX.LeftSideBar.Gameplay;

namespace BRITEVEX.LeftSideBar
{
    public class GetLeftSidePanelRequest
    {
        public readonly Action<LeftPanelType> RegisterPanel;
        public readonly Action<LeftPanelType> UnregisterPanel;
        public readonly Action<ILeftSidePanel> AddPanel;
        public readonly long ContestId;
        public readonly IViewContext ViewContext;
        public readonly IViewContext SlotViewContext;
        public readonly int MachineId;

        public GetLeftSidePanelRequest(IViewContext viewContext, IViewContext slotViewContext,
            Action<LeftPanelType> registerPanel, Action<LeftPanelType> unregisterPanel, Action<ILeftSidePanel> addPanel,
            int machineId, long contestId)
        {
            ViewContext = viewContext;
            RegisterPanel = registerPanel;
            UnregisterPanel = unregisterPanel;
            SlotViewContext = slotViewContext;
            AddPanel = addPanel;
            MachineId = machineId;
            ContestId = contestId;
        }
    }
}
