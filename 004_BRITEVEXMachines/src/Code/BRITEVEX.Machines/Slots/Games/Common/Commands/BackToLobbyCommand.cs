/*
 * Command that bubbles an OpenArenaEvent for the destination fixed at construction through the
 * slot event dispatcher. It calls Bubble, whereas the dispatch commands call Dispatch.
 */
using BRITEVEX.Contracts.Arena;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class BackToLobbyCommand : ICommand
    {
        private readonly ISlotEventDispatcher _slotEventDispatcher;
        private readonly ArenaDestination _arenaDestination;

        public BackToLobbyCommand(ISlotEventDispatcher slotEventDispatcher, ArenaDestination arenaDestination)
        {
            _slotEventDispatcher = slotEventDispatcher;
            _arenaDestination = arenaDestination;
        }

        public void Execute()
        {
            _slotEventDispatcher.Bubble(new OpenArenaEvent(_arenaDestination));
        }
    }
}
