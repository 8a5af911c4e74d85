/*
 * Registers the machine module's event-bus commands. The GetTotalBet and ChangeBet events on the
 * MachinesActivity topic map to their command types, and each binding carries the event name its
 * reply is sent under.
 */
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions.Commands;

namespace BRITEVEX.Machines.EventBus
{
	public class MachinesEventBinder : BaseCommandBinder
	{
		private readonly List<CommandBinding> _bindings = new List<CommandBinding>();

		public MachinesEventBinder(IEventBusSubscriber subscriber) : base(subscriber)
		{
			_bindings.Add(new CommandBinding("BRITEVEX.Machines:MachinesActivity", "GetTotalBet",
					typeof(GetTotalBetCommand), "total_bet_response"));
			_bindings.Add(new CommandBinding("BRITEVEX.Machines:MachinesActivity", "ChangeBet",
					typeof(ChangeTotalBetCommand), "change_bet_response"));
		}

		public override IEnumerable<CommandBinding> Bindings => _bindings;
	}
}
