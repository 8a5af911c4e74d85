/*
 * Matches an event against one stored Type, by exact runtime type.
 */
using System;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public class EventTypeComparer
    {
        private readonly Type _eventType;

        public EventTypeComparer(Type eventType)
        {
            _eventType = eventType;
        }

        public bool Compare(IEvent e)
        {
            // Exact equality, so a subclass of the stored type does not match.
            return e.GetType() == _eventType;
        }
    }
}
