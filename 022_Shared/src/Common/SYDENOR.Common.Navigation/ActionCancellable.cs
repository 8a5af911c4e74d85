/*
 * Adapts a delegate to ICancellable, so Cancel just runs the action given at construction.
 */
using System;
using Evtero;

namespace SYDENOR.Common.Navigation
{
	public class ActionCancellable : ICancellable
	{
		readonly Action _action;

		public ActionCancellable(Action action)
		{
			_action = action;
		}

		public void Cancel()
		{
			_action();
		}
	}
}
