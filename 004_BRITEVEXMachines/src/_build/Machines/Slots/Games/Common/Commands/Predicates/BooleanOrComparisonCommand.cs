/*
 * Combines two boolean commands with a short-circuit OR, so the second result is not requested
 * when the first is true.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class BooleanOrComparisonCommand : ICommandWithResult<bool>
	{
		private readonly ICommandWithResult<bool> _firstCommand;
		private readonly ICommandWithResult<bool> _secondCommand;

		public BooleanOrComparisonCommand(ICommandWithResult<bool> firstCommand, ICommandWithResult<bool> secondCommand)
		{
			_firstCommand = firstCommand;
			_secondCommand = secondCommand;
		}

		public void Execute()
		{
			// Result starts as false and keeps its last value until Execute runs again.
			Result = _firstCommand.GetCommandResult() || _secondCommand.GetCommandResult();
		}

		public bool Result { get; private set; }
	}
}
