/*
 * Immutable bus event that names a tooltip and the TooltipEventType that happened to it, with both
 * fields set once in the constructor.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Events {
    public class TooltipEvent : IEvent {
        public readonly string TooltipId;
        
        public readonly TooltipEventType EventType;

        public TooltipEvent(string tooltipId, TooltipEventType eventType) {
            TooltipId = tooltipId;
            EventType = eventType;
        }
    }
}
