namespace Evtero.Actions.Interval
{
	// The older interval action, which Evtero.Actions' RepeatAction takes (the newer form of this namespace stands on it).
	using OlderIntervalAction = global::Evtero.Actions.AbstractIntervalAction;

	/// <summary>
	/// Runs its action again and again: the given number of times, or without end when that number is 0
	/// (Evtero.Actions.RepeatAction under its newer name).
	/// </summary>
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
