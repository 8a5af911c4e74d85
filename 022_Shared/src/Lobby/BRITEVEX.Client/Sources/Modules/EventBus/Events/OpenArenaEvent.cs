/*
 * Wraps an arena destination in an event object and offers a shared instance for the default
 * destination.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Contracts.Arena;

namespace BRITEVEX.EventBusExtensions.Events
{
    public class OpenArenaEvent : IEvent
    {
        /// <summary>
        /// The shared instance is created once, when the class is initialised. Its readonly field
        /// cannot be reassigned afterwards.
        /// </summary>
        public static readonly OpenArenaEvent Default = new OpenArenaEvent(ArenaDestination.Default);

        public readonly ArenaDestination Destination;

        public OpenArenaEvent(ArenaDestination dst)
        {
            this.Destination = dst;
        }
    }
}
