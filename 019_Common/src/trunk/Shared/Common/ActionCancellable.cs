/*
 * Adapts any delegate to ICancallable, so cancelling just runs the supplied action.
 */
using System;

namespace SYDENOR.Common
{
	public class ActionCancellable : ICancallable
	{
		public ActionCancellable(Action action)
		{
			_action = action;
		}

		public void Cancel()
		{
			_action.Invoke();
		}

		private readonly Action _action;
	}
}
