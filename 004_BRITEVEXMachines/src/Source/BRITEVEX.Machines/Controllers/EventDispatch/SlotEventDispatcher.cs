/*
 * Adapts a SlotController to ISlotEventDispatcher. Dispatch forwards an event to the controller's
 * diving dispatch and Bubble to its bubbling dispatch, so callers can raise events without holding
 * the controller.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Controllers.EventDispatch
{
    public class SlotEventDispatcher : ISlotEventDispatcher
    {
        private readonly SlotController _slotController;

        public SlotEventDispatcher(SlotController slotController)
        {
            _slotController = slotController;
        }

        public void Dispatch(IEvent e)
        {
            _slotController.DispatchDivingEvent(e);
        }

        public void Bubble(IEvent e)
        {
            _slotController.DispatchBubblingEvent(e);
        }
    }
}
