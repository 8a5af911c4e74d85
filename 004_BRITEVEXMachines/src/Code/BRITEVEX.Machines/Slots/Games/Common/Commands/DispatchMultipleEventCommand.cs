/*
 * Dispatches the events given at construction through the slot event dispatcher one at a time in
 * array order, each time it is executed. An empty array dispatches nothing.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class DispatchMultipleEventCommand : ICommand
    {
        private readonly ISlotEventDispatcher _slotEventDispatcher;
	    private readonly IEvent[] _events;

	    public DispatchMultipleEventCommand(ISlotEventDispatcher slotEventDispatcher, params IEvent[] events)
        {
            _slotEventDispatcher = slotEventDispatcher;
            _events = events;
        }

        public void Execute()
        {
	        foreach (var @event in _events)
	        {
		        _slotEventDispatcher.Dispatch(@event);
	        }
        }
    }
}
