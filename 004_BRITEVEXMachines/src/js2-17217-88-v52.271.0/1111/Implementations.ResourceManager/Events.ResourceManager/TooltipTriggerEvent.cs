/*
 * Immutable bus event carrying a trigger event id and an ITooltipDto payload, the DTO type that
 * TooltipContentBase.SetInfo reads its texts from.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Events {
    public class TooltipTriggerEvent : IEvent {
        public readonly string EventId;
        
        public readonly ITooltipDto Payload;
        
        public TooltipTriggerEvent(string eventId, ITooltipDto payload) {
            EventId = eventId;
            Payload = payload;
        }
    }
}
