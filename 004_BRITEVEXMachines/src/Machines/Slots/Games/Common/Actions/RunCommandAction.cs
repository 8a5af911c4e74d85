/*
 * Runs one command as an interval action: the first Update executes it and finishes. End executes
 * it instead when the action ended before updating and doOnEnd is true.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class RunCommandAction : Evtero.Actions.Interval.AbstractIntervalAction
	{
		#region Constructors

		/// <param name="command">Command для выполнения</param>
		/// <param name="doOnEnd">Выполнение у конца анимации, если аниация будет скипнута</param>
		public RunCommandAction(ICommand command, bool doOnEnd = true)
		{
			if (command == null)
				throw new System.ArgumentNullException($"{nameof(RunCommandAction)} - ICommand can't be null.");

			_command = command;
			_doOnEnd = doOnEnd;
		}

		#endregion
		#region Overrides

		public override void Begin()
		{
			base.Begin();

			// Resetting here lets the same instance run its command again each time it is begun.
			_isFinished = false;
		}

		public override void End()
		{
			if (!_isFinished && _doOnEnd)
			{
				Process();
			}
			base.End();
		}

		protected override bool Update(float elapsedtime, float lastupdatetime)
		{
			Process();

			return _isFinished;
		}

		#endregion
		#region Private methods

		private void Process()
		{
			_command.Execute();
			// This flag is what stops End from executing the command a second time.
			_isFinished = true;
		}

		#endregion
		#region Private fields

		private readonly ICommand _command;
		private readonly bool _doOnEnd;

		private bool _isFinished;

		#endregion
	}
}
