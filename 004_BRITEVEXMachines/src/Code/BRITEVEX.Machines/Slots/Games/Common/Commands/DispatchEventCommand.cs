/*
 * Hands the single event fixed at construction to the slot event dispatcher's Dispatch; executing
 * twice dispatches the same event instance twice.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class DispatchEventCommand : ICommand
	{
		private readonly ISlotEventDispatcher _slotEventDispatcher;
		private readonly IEvent _event;

		public DispatchEventCommand(ISlotEventDispatcher slotEventDispatcher, IEvent eevent)
		{
			_slotEventDispatcher = slotEventDispatcher;
			_event = eevent;
		}

		public void Execute()
		{
			_slotEventDispatcher.Dispatch(_event);
		}
	}
}
