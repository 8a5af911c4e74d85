/*
 * Replays one child action a fixed number of times, or without end when the count is 0. Each time
 * the child reports IsDone it is restarted with Begin, and Loop is raised with the new iteration
 * number.
 */
using System;

namespace Evtero.Actions
{
	public class RepeatAction : AbstractIntervalAction
	{
		readonly AbstractIntervalAction _action;
		readonly uint _totalIterations;
		uint _iteration;
		bool _isDone;

		public RepeatAction (AbstractIntervalAction action) : this(action, 0)
		{
		}

		public RepeatAction (AbstractIntervalAction action, uint iterations)
		{
			_action = action;
			_totalIterations = iterations;
			// Zero iterations gives Duration 0, even though the child then repeats without end.
			Duration = action._duration * _totalIterations;
		}

		public AbstractIntervalAction Action {
			get {
				return _action;
			}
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
			_isDone = false;
			_action.Begin ();
		}

		public override void End ()
		{
			_isDone = true;
			_action.End ();
			base.End ();
		}

		protected override void Update (float elapsedtime, float lastupdatetime)
		{
			_action.Step (lastupdatetime);
			if (_action.IsDone) {
				// With 3 iterations the counter reaches 1 and 2 with restarts, then 3 stops the
				// repeat. With 0 it keeps counting, and stops only if the uint wraps back to 0.
				if (_iteration < _totalIterations || _totalIterations == 0) {
					++_iteration;
				}
				if (_iteration != _totalIterations) {
					_action.Begin ();
					if (Loop != null)
						Loop (Iteration);
				} else {
					_isDone = true;
				}
			}
		}

		protected override bool Finished ()
		{
			return _isDone;
		}
	}
}
