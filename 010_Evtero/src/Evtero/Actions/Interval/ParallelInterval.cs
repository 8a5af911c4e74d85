/*
 * Parallel action taking interval actions as a list, an array or any sequence; the sequence form
 * is copied into a list before it reaches the base.
 */
using System.Collections.Generic;
using System.Linq;

namespace Evtero.Actions.Interval
{
	using OlderIntervalAction = global::Evtero.Actions.AbstractIntervalAction;

	public class ParallelInterval : ParallelAction
	{
		public ParallelInterval(IList<OlderIntervalAction> actions) : base(actions)
		{
		}

		public ParallelInterval(params OlderIntervalAction[] actions) : base(actions)
		{
		}

		public ParallelInterval(IEnumerable<OlderIntervalAction> actions) : base(actions.ToList())
		{
		}
	}
}
