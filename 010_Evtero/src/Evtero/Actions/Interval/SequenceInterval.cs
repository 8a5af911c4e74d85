/*
 * Sequence action built from interval actions given as a list or array and passed straight to the
 * base.
 */
using System.Collections.Generic;

namespace Evtero.Actions.Interval
{
	using OlderIntervalAction = global::Evtero.Actions.AbstractIntervalAction;

	public class SequenceInterval : SequenceAction
	{
		public SequenceInterval(IList<OlderIntervalAction> actions) : base(actions)
		{
		}

		public SequenceInterval(params OlderIntervalAction[] actions) : base(actions)
		{
		}
	}
}
