using System.Collections.Generic;

namespace Evtero.Actions.Interval
{
	// The older interval action, which Evtero.Actions' sequences take (the newer form of this namespace stands on it).
	using OlderIntervalAction = global::Evtero.Actions.AbstractIntervalAction;

	/// <summary>
	/// Runs its actions one after another (Evtero.Actions.SequenceAction under its newer name).
	/// </summary>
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
