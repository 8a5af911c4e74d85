/*
 * Event carrying one bottom-panel spin-button state, set in the constructor and read-only
 * afterwards.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.UI
{
    public class BtnDisableEvent : IEvent
    {
        public MachineBottomPanelSpinButtonState ButtonState { get; }

        public BtnDisableEvent(MachineBottomPanelSpinButtonState buttonState)
        {
            ButtonState = buttonState;
        }
    }
}
