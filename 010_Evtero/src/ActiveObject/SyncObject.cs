/*
 * Reference-counted wait handle. The worker calls Post when its routine ends, Wait blocks until
 * then, and the handle is disposed when the last reference is released.
 */
using System;
using System.Threading;

namespace Evtero.ActiveObject
{
	public class SyncObject : IDisposable
	{
		protected ManualResetEvent handle;

		protected bool isDisposed;

		int references;

		public SyncObject ()
		{
			handle = new ManualResetEvent (false);
		}

		public void Wait ()
		{
			handle.WaitOne ();
			handle.Dispose ();
		}

		public void AddReference ()
		{
			Interlocked.Increment (ref references);
		}

		public void Release ()
		{
			if (Interlocked.Decrement (ref references) == 0)
				Dispose ();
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
