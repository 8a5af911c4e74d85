/*
 * Event with the same shape as BtnDisableEvent: one spin-button state, fixed at construction.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.UI
{
    public class BtnEnableEvent : IEvent
    {
        public MachineBottomPanelSpinButtonState ButtonState { get; }

        public BtnEnableEvent(MachineBottomPanelSpinButtonState buttonState)
        {
            ButtonState = buttonState;
        }
    }
}
