/*
 * Turns any action into an IDisposable: Dispose runs the action each time it is called, and a null
 * action is rejected at construction.
 */
using System;

namespace Evtero.Utils
{
	public sealed class DisposableSource : IDisposable
	{
		private readonly Action _action;

		public DisposableSource(Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}
			_action = action;
		}

		public void Dispose()
		{
			_action();
		}
	}
}
