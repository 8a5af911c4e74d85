using System;
using System.Threading;

namespace Evtero.ActiveObject
{
	public class SyncObject : IDisposable
	{
		protected ManualResetEvent handle;

		protected bool isDisposed;

		public SyncObject ()
		{
			handle = new ManualResetEvent (false);
		}

		public void Wait ()
		{
			handle.WaitOne ();
			handle.Dispose ();
		}

		public void Post ()
		{
			handle.Set ();
		}

		public void Dispose ()
		{
			if (!isDisposed) {
				isDisposed = true;
				handle.Dispose ();
			}
		}
	}
}
