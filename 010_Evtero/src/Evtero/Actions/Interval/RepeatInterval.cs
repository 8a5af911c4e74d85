using System;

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

		public RepeatInterval(OlderIntervalAction action, int iterations) : base(action, ToIterations(iterations))
		{
		}

		private static uint ToIterations(int iterations)
		{
			if (iterations < 0)
			{
				throw new ArgumentOutOfRangeException("iterations", iterations, "A repeat runs its action 0 (without end) or more times.");
			}
			return (uint)iterations;
		}
	}
}
