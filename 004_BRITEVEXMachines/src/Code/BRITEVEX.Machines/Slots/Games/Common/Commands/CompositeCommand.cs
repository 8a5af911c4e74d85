/*
 * Runs a fixed set of commands in the order passed; an exception from one stops the rest, and an
 * empty set does nothing.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class CompositeCommand : ICommand
	{
		private readonly ICommand[] _commands;

		public CompositeCommand(params ICommand[] commands)
		{
			_commands = commands;
		}
		
		public void Execute()
		{
			for (int i = 0; i < _commands.Length; i++)
			{
				_commands[i].Execute();
			}
		}
	}
}
