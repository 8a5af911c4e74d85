/*
 * Runs a boolean predicate command, then invokes the true or false action according to its Result.
 * Either action may be null, and then that branch does nothing. The predicate is re-executed on
 * every Execute.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class ConditionalRunActionCommand : ICommand
	{
		private readonly ICommandWithResult<bool> _predicateCommand;
		private readonly Action _trueAction;
		private readonly Action _falseAction;

		public ConditionalRunActionCommand(ICommandWithResult<bool> predicateCommand, Action trueAction = null, Action falseAction = null)
		{
			_predicateCommand = predicateCommand;
			_trueAction = trueAction;
			_falseAction = falseAction;
		}

		public void Execute()
		{
			_predicateCommand.Execute();
			if (_predicateCommand.Result)
			{
				RunAction(_trueAction);
			}
			else
			{
				RunAction(_falseAction);
			}
		}

		/// <summary>
		/// The command must implement ICommandWithResult&lt;bool&gt;, otherwise the cast throws
		/// InvalidCastException at construction.
		/// </summary>
		public ConditionalRunActionCommand(IBaseCommand predicateCommand, Action trueAction = null, Action falseAction = null)
			: this((ICommandWithResult<bool>)predicateCommand, trueAction, falseAction)
		{
		}

		private void RunAction(Action action)
		{
			if (action != null)
			{
				action();
			}
		}
	}
}
