/*
 * Event with no payload; it has a public constructor and no shared instance.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
    internal class CustomCheatEvent : IEvent
    {
        public CustomCheatEvent()
        {
        }
    }
}
