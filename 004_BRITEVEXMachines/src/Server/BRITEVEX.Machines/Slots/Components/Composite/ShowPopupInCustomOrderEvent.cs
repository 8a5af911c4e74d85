/*
 * Carries no data; condition sources test events by this type.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    public class ShowPopupInCustomOrderEvent : IEvent
    {
    }
}
