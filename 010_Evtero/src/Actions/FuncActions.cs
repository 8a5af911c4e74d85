/*
 * Runs a callback exactly once as a zero-length interval action. The first Update calls it;
 * otherwise End calls it, if the action was built to run on end.
 */
using System;

namespace Evtero.Actions
{
	public class FuncAction : AbstractIntervalAction
	{
		readonly Action _action;
		readonly bool _doActionOnEnd;
		bool _finished;

		public FuncAction (Action action, bool doActionOnEnd = true, bool? queued = null)
		{
			_action = action;
			Duration = 0;
			// A non-null queued argument overrides doActionOnEnd.
			_doActionOnEnd = queued ?? doActionOnEnd;
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			if (!_finished) {
				_finished = true;
				_action ();
			}
		}

		public override void Begin ()
		{
			base.Begin ();
			// Cleared after base.Begin, so a restarted action runs its callback again.
			_finished = false;
		}

		public override void End ()
		{
			base.End ();
			if (!_finished && _doActionOnEnd) {
				_finished = true;
				_action ();
			}
		}

		protected override bool Finished ()
		{
			return _finished;
		}
	}
}
