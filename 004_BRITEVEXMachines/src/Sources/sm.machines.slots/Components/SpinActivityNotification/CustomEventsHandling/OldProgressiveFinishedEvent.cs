/*
 * Carries no data; its type alone signals that a progressive has finished.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.SpinActivityNotification.CustomEventsHandling
{
    public class OldProgressiveFinishedEvent : IEvent
    {
        public OldProgressiveFinishedEvent()
        {
        }
    }
}
