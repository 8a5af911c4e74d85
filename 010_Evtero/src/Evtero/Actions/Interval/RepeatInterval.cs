/*
 * Repeat action over an interval action; the int overload casts to uint, so a negative count
 * wraps, e.g. -1 becomes 4294967295.
 */
namespace Evtero.Actions.Interval
{
	using OlderIntervalAction = global::Evtero.Actions.AbstractIntervalAction;

	public class RepeatInterval : RepeatAction
	{
		public RepeatInterval(OlderIntervalAction action) : base(action)
		{
		}

		public RepeatInterval(OlderIntervalAction action, uint iterations) : base(action, iterations)
		{
		}

		public RepeatInterval(OlderIntervalAction action, int iterations) : base(action, (uint)iterations)
		{
		}
	}
}
