/*
 * Thread-safe queue of actions that Do runs as one batch; To and ToContext give an await that
 * resumes there.
 */
using System;
using System.Collections.Generic;

namespace Evtero
{
	public class NextFrameActionPass
	{
		private readonly List<Action> _actions = new List<Action>();

		public void Add(Action action)
		{
			lock (_actions)
				_actions.Add(action);
		}

		public void Do()
		{
			Action[] actions;
			// The queue is copied and emptied under the lock, then run outside it, so actions
			// added while running wait for the next Do.
			lock (_actions)
			{
				actions = _actions.ToArray();
				_actions.Clear();
			}
			for (int i = 0; i < actions.Length; i++)
				actions[i]();
		}

		public SwitchContext.Awaitable To()
		{
			return SwitchContext.To(this);
		}

		public SwitchContext.Awaitable ToContext()
		{
			return SwitchContext.To(this);
		}
	}
}
