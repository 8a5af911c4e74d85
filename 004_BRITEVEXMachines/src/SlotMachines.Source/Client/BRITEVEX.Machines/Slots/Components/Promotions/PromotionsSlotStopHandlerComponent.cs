/*
 * Collects promotion slot-stop handlers added through AddHandler. When its event fires, it awaits
 * each handler in registration order, so a handler starts only after the previous one's task
 * completes. The spin responses passed to HandleEvent are not forwarded to the handlers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
    public class PromotionsSlotStopHandlerComponent : SlotComponentBase, IEventHandler
    {
        private readonly List<IPromotionSlotStopHandler> _handlers;

        public PromotionsSlotStopHandlerComponent()
        {
            _handlers = new List<IPromotionSlotStopHandler>();
        }

        public void AddHandler(IPromotionSlotStopHandler handler)
        {
            _handlers.Add(handler);
        }

        public async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            foreach (var handler in _handlers)
            {
                await handler.OnSlotStop();
            }
        }
    }
}
