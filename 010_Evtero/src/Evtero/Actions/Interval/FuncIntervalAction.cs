/*
 * Function action that, when updateOnStart is set, runs one update at time zero right after Begin.
 */
using System;

namespace Evtero.Actions.Interval
{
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
