/*
 * Builds awaitables that move the rest of an async method onto a game thread environment, a task
 * scheduler or a NextFrameActionPass. Each Awaitable carries one delegate saying whether code
 * already runs in the target, letting the await finish in place, and one that posts the
 * continuation there. A default Awaitable has no post delegate and reports completion, so awaiting
 * it continues on the current thread; null games, environments and schedulers yield that.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Threading;

namespace Evtero
{
	public static class SwitchContext
	{
		public static Awaitable To(Game game)
		{
			return game == null ? default(Awaitable) : To(game.GameThreadEnvironment);
		}

		public static Awaitable To(IThreadEnvironment environment, bool forceAsync = false)
		{
			if (environment == null)
				return default(Awaitable);

			SynchronizationContext context = environment.SynchronizationContext;
			TaskScheduler scheduler = environment.TaskScheduler;
			// With forceAsync the check always fails, so the continuation is posted even when
			// already on the environment's thread.
			Func<bool> isCurrent = () => !forceAsync && environment.IsCurrent();
			// A SynchronizationContext takes priority over the TaskScheduler; with neither, the
			// await does not switch.
			if (context != null)
				return new Awaitable(isCurrent, continuation => context.Post(o => continuation(), null));
			if (scheduler != null)
				return new Awaitable(isCurrent, continuation => Start(continuation, scheduler, TaskCreationOptions.None));
			return default(Awaitable);
		}

		public static Awaitable To(TaskScheduler scheduler, TaskCreationOptions options)
		{
			if (scheduler == null)
				return default(Awaitable);
			return new Awaitable(() => TaskScheduler.Current == scheduler, continuation => Start(continuation, scheduler, options));
		}

		public static Awaitable To(NextFrameActionPass pass)
		{
			// Never reports current, so the continuation always waits in the pass until its next
			// Do.
			return new Awaitable(() => false, pass.Add);
		}

		private static void Start(Action continuation, TaskScheduler scheduler, TaskCreationOptions options)
		{
			Task.Factory.StartNew(continuation, CancellationToken.None, options, scheduler);
		}

		public struct Awaitable : INotifyCompletion
		{
			private readonly Func<bool> _isCurrent;
			private readonly Action<Action> _post;

			public Awaitable(Func<bool> isCurrent, Action<Action> post)
			{
				_isCurrent = isCurrent;
				_post = post;
			}

			public Awaitable GetAwaiter()
			{
				return this;
			}

			public bool IsCompleted
			{
				// await reads IsCompleted first and calls OnCompleted only when it is false, so
				// _post is set whenever OnCompleted runs.
				get { return _post == null || _isCurrent(); }
			}

			public void OnCompleted(Action continuation)
			{
				_post(continuation);
			}

			public void GetResult() { }
		}
	}
}
