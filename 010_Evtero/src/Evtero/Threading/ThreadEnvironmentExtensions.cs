/*
 * Extension helpers for running work on an environment's thread. Marshal runs synchronously:
 * inline when already on that thread or when there is no context, and otherwise through Send.
 * MarshalAsync posts whenever a context exists and reports completion or failure through the
 * returned task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Threading
{
	public static class ThreadEnvironmentExtensions
	{
		public static bool IsCurrent(this IThreadEnvironment environment)
		{
			return environment.ManagedThreadID == Thread.CurrentThread.ManagedThreadId;
		}

		public static void Marshal(this IThreadEnvironment environment, Action action)
		{
			// Send blocks the caller until the action has finished on the context.
			if (environment.IsCurrent() || environment.SynchronizationContext == null)
				action();
			else
				environment.SynchronizationContext.Send(o => action(), null);
		}

		public static Task MarshalAsync(this IThreadEnvironment environment, Action action)
		{
			var completion = new TaskCompletionSource<bool>();
			// Exceptions are stored in the task instead of being thrown on the context thread.
			SendOrPostCallback run = o =>
			{
				try
				{
					action();
					completion.SetResult(true);
				}
				catch (Exception e)
				{
					completion.SetException(e);
				}
			};
			// Without a context the action runs inline, and the returned task is already complete.
			// With a context it is posted even from the environment's own thread, so it runs
			// later.
			if (environment.SynchronizationContext == null)
				run(null);
			else
				environment.SynchronizationContext.Post(run, null);
			return completion.Task;
		}

		public static Task MarshalAsync<TState>(this IThreadEnvironment environment, Action<TState> action, TState state)
		{
			return environment.MarshalAsync(() => action(state));
		}

		public static SwitchAwaitable ToThis(this IThreadEnvironment environment)
		{
			return new SwitchAwaitable(environment.SynchronizationContext);
		}

		public static SwitchAwaitable To(this IThreadEnvironment environment)
		{
			return environment.ToThis();
		}

		/// <summary>
		/// Unlike ToThis, this returns SwitchContext's own awaitable rather than a SwitchAwaitable.
		/// </summary>
		public static SwitchContext.Awaitable Switch(this IThreadEnvironment environment)
		{
			return SwitchContext.To(environment);
		}
	}
}
