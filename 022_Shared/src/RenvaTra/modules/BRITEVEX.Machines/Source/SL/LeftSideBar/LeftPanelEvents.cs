/*
 * Immutable event pairing a left panel type with a LeftPanelAction, for use wherever an IEvent is
 * expected.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;

namespace BRITEVEX.LeftSideBar
{
    public class LeftPanelEvent : IEvent
    {
        public readonly LeftPanelType PanelType;
        public readonly LeftPanelAction Action;

        public LeftPanelEvent(LeftPanelType panelType, LeftPanelAction action)
        {
            PanelType = panelType;
            Action = action;
        }
    }
}
