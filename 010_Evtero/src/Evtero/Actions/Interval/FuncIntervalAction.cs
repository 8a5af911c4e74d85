using System;

namespace Evtero.Actions.Interval
{
	/// <summary>
	/// Runs the function once (Evtero.Actions.FuncAction under its newer name).
	/// With updateOnStart it runs as the action begins, not on its first update.
	/// </summary>
	public class FuncIntervalAction : FuncAction
	{
		private readonly bool _updateOnStart;

		public FuncIntervalAction(Action action, bool doActionOnEnd = true, bool updateOnStart = false) : base(action, doActionOnEnd)
		{
			_updateOnStart = updateOnStart;
		}

		public override void Begin()
		{
			base.Begin();
			if (_updateOnStart)
				Update(0f, 0f);
		}
	}
}
