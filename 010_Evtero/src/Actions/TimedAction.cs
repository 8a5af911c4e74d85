/*
 * Loops one child action for the length given as Duration. It restarts the child with Begin
 * whenever it reports IsDone and raises Loop with the count of completed runs. Finished is not
 * overridden, so the child never decides when this action ends.
 */
using System;

namespace Evtero.Actions
{
	public class TimedAction : AbstractIntervalAction
	{
		readonly AbstractIntervalAction _action;
		uint _iteration;

		public TimedAction (AbstractIntervalAction action, float time)
		{
			_action = action;
			Duration = time;
		}

		public uint Iteration {
			get {
				return _iteration;
			}
		}

		public event Action<uint> Loop;

		public override void Begin ()
		{
			base.Begin ();
			_iteration = 0;
			_action.Begin ();
		}

		public override void End ()
		{
			_action.End ();
			base.End ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			_action.Step (lastupdatetime);
			if (_action.IsDone) {
				++_iteration;
				_action.Begin ();
				if (Loop != null)
					Loop (Iteration);
			}
		}
	}
}
