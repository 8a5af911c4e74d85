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

		/// <summary>
		/// Runs the action on the environment's thread and waits for it (runs it at once when already there).
		/// </summary>
		public static void Marshal(this IThreadEnvironment environment, Action action)
		{
			if (environment.IsCurrent() || environment.SynchronizationContext == null)
				action();
			else
				environment.SynchronizationContext.Send(o => action(), null);
		}

		/// <summary>
		/// Posts the action to the environment's thread; the task ends when the action has run.
		/// </summary>
		public static Task MarshalAsync(this IThreadEnvironment environment, Action action)
		{
			var completion = new TaskCompletionSource<bool>();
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
			if (environment.SynchronizationContext == null)
				run(null);
			else
				environment.SynchronizationContext.Post(run, null);
			return completion.Task;
		}

		/// <summary>
		/// The same with a state handed to the action (MessagingService hands its completion source).
		/// </summary>
		public static Task MarshalAsync<TState>(this IThreadEnvironment environment, Action<TState> action, TState state)
		{
			return environment.MarshalAsync(() => action(state));
		}

		/// <summary>
		/// await environment.ToThis() continues on the environment's thread.
		/// </summary>
		public static SwitchAwaitable ToThis(this IThreadEnvironment environment)
		{
			return new SwitchAwaitable(environment.SynchronizationContext);
		}

		public static SwitchAwaitable To(this IThreadEnvironment environment)
		{
			return environment.ToThis();
		}

		/// <summary>
		/// await environment.Switch() continues on the environment's thread (at once when already there).
		/// </summary>
		public static SwitchContext.Awaitable Switch(this IThreadEnvironment environment)
		{
			return SwitchContext.To(environment);
		}
	}
}
