/*
 * Runs queued actions one at a time on a single worker thread, which starts with the first queued
 * item. Producers enqueue under a monitor and pulse it, and the worker waits on that monitor while
 * the queue is empty. Dispose clears the run flag, wakes the worker and joins it after it drains
 * whatever is left.
 */
using System;
using System.Threading;
using System.Collections.Concurrent;

namespace Evtero.ActiveObject
{
	class WorkItem
	{
		internal Action routine;
		internal SyncObject syncObj;
	}

	public class ActiveObjectDispatcher : IActiveObjectDispatcher
	{
		ConcurrentQueue<WorkItem> queue;
		Thread thread;
		volatile bool needProcessing;

		bool isDisposed;
		object syncObject = new object ();

		internal ActiveObjectDispatcher ()
		{
			queue = new ConcurrentQueue<WorkItem> ();
			thread = new Thread (Processing);
			needProcessing = true;
		}

		#region IActiveObjectDispatcher implementation

		public SyncObject AddForExecuteSync (Action routine)
		{
			// One reference is dropped by the worker after it posts. The other is left to whoever
			// holds the returned object.
			var obj = new SyncObject ();
			obj.AddReference ();
			obj.AddReference ();
			AddForExecute (new WorkItem (){ routine = routine, syncObj = obj });
			return obj;
		}

		public void AddForExecute (Action routine)
		{
			AddForExecute (new WorkItem (){ routine = routine });
		}

		void AddForExecute (WorkItem item)
		{
			Monitor.Enter (syncObject);
			// Checked under the lock, so only one caller starts the worker.
			if (!thread.IsAlive)
				thread.Start ();
			queue.Enqueue (item);
			Monitor.Pulse (syncObject);
			Monitor.Exit (syncObject);
		}

		#endregion

		void Processing ()
		{
			while (needProcessing || !queue.IsEmpty) {
				Monitor.Enter (syncObject);
				// Waits only when the queue is empty and no shutdown was requested. The check
				// happens under the same lock the producer holds while enqueuing and pulsing, so a
				// pulse cannot slip in between check and wait.
				if (queue.IsEmpty && needProcessing)
					Monitor.Wait (syncObject);
				Monitor.Exit (syncObject);
				WorkItem item;
				// After a shutdown wakeup with an empty queue, item stays null, and the null
				// checks below skip it.
				queue.TryDequeue (out item);
				try {
					if (item != null)
						item.routine.Invoke ();
				// Exception occure, need to release syncobj
				} catch {
				} finally {
					if (item != null && item.syncObj != null) {
						item.syncObj.Post ();
						item.syncObj.Release ();
					}
				}
			}
		}

		#region IDisposable implementation

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}


		public bool IsDisposed {
			get {
				return isDisposed;
			}
		}
		protected virtual void Dispose (bool disposing)
		{
			if (!isDisposed) {
				if (disposing) {
					needProcessing = false;
					if (thread.IsAlive) {
						Monitor.Enter (syncObject);
						Monitor.Pulse (syncObject);
						Monitor.Exit (syncObject);
						thread.Join ();
					}
				}
				isDisposed = true;
			}
		}

		#endregion
	}
}
