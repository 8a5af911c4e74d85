using System.Collections.Generic;
using System.Linq;

namespace Evtero.Actions.Interval
{
	// The older interval action, which Evtero.Actions' sequences take (the newer form of this namespace stands on it).
	using OlderIntervalAction = global::Evtero.Actions.AbstractIntervalAction;

	/// <summary>
	/// Runs its actions together until all are done (Evtero.Actions.ParallelAction under its newer name).
	/// </summary>
	public class ParallelInterval : ParallelAction
	{
		public ParallelInterval(IList<OlderIntervalAction> actions) : base(actions)
		{
		}

		public ParallelInterval(params OlderIntervalAction[] actions) : base(actions)
		{
		}

		// a list of some kind of interval action (List<WaitStateAction>, ...)
		public ParallelInterval(IEnumerable<OlderIntervalAction> actions) : base(actions.ToList())
		{
		}
	}
}
