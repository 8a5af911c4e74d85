/*
 * Holds an arena destination for a return to the arena. Both the parameterless constructor and the
 * shared Default instance use ArenaDestination.Default.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Arena.Arena.Arena;

namespace BRITEVEX.Machines.Controllers.Events
{
    public class BackToArenaEvent : IEvent
    {
        public static readonly BackToArenaEvent Default = new BackToArenaEvent(ArenaDestination.Default);

        public readonly ArenaDestination Destination;

        public BackToArenaEvent() : this(ArenaDestination.Default)
        {
        }

        public BackToArenaEvent(ArenaDestination dst)
        {
            Destination = dst;
        }
    }
}
