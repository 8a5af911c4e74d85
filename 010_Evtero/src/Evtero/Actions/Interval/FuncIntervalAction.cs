using System;

namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Runs the function once (Evtero.Actions.FuncAction under its newer name).
	/// </summary>
	public class FuncIntervalAction : FuncAction
	{
		public FuncIntervalAction(Action action, bool doActionOnEnd = true) : base(action, doActionOnEnd)
		{
		}
	}
}
