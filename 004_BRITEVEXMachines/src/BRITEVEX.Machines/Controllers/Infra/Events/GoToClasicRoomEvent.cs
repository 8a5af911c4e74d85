/*
 * Event with no payload; Default is a shared instance, but the public constructor allows others.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Controllers.Events
{
    public class GoToClasicRoomEvent : IEvent
    {
        public GoToClasicRoomEvent()
        {
        }

        public static IEvent Default = new GoToClasicRoomEvent();
    }
}
