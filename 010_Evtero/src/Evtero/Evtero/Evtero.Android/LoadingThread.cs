/*
 * Runs queued actions in order on one dedicated background thread, and exposes a
 * SynchronizationContext and TaskScheduler that send work to that queue. The constructor blocks
 * until the thread has installed the context and built the scheduler, so both are usable as soon
 * as it returns.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Android
{
	public sealed class LoadingThread : IThreadEnvironment, IDisposable
	{
		private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
		private readonly Thread _thread;
		private readonly LoadingSynchronizationContext _context;

		public LoadingThread(string name)
		{
			_context = new LoadingSynchronizationContext(this);
			var started = new ManualResetEventSlim();
			_thread = new Thread(() =>
			{
				SynchronizationContext.SetSynchronizationContext(_context);
				TaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
				started.Set();
				foreach (Action action in _work.GetConsumingEnumerable())
					action();
			});
			_thread.Name = name;
			_thread.IsBackground = true;
			_thread.Start();
			started.Wait();
			started.Dispose();
			ManagedThreadID = _thread.ManagedThreadId;
		}

		public int ManagedThreadID { get; private set; }

		public SynchronizationContext SynchronizationContext
		{
			get { return _context; }
		}

		public TaskScheduler TaskScheduler { get; private set; }

		private bool Post(Action action)
		{
			try
			{
				// After Dispose has closed the queue, adding fails and false is returned.
				return _work.TryAdd(action);
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			if (_work.IsAddingCompleted)
				return;

			// Actions already queued still run before the consuming loop ends. Joining from the
			// loading thread itself would wait forever, so that case skips the join.
			_work.CompleteAdding();
			if (Thread.CurrentThread != _thread)
				_thread.Join();
		}

		private sealed class LoadingSynchronizationContext : SynchronizationContext
		{
			private readonly LoadingThread _owner;

			public LoadingSynchronizationContext(LoadingThread owner)
			{
				_owner = owner;
			}

			public override void Post(SendOrPostCallback d, object state)
			{
				_owner.Post(() => d(state));
			}

			public override void Send(SendOrPostCallback d, object state)
			{
				// Sending from the loading thread runs inline, because waiting on its own queue
				// would never finish.
				if (Thread.CurrentThread == _owner._thread)
				{
					d(state);
					return;
				}

				using (var done = new ManualResetEventSlim())
				{
					Exception error = null;
					bool posted = _owner.Post(() =>
					{
						try { d(state); }
						catch (Exception e) { error = e; }
						finally { done.Set(); }
					});
					if (!posted)
						throw new ObjectDisposedException(_owner._thread.Name);
					done.Wait();
					// The callback's exception is rethrown on the caller, wrapped in an
					// AggregateException.
					if (error != null)
						throw new AggregateException(error);
				}
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}
	}
}
