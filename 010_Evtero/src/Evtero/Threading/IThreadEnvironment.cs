using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Threading
{
	/// <summary>
	/// A thread with its synchronization context and task scheduler (the game thread, the main thread...).
	/// </summary>
	public interface IThreadEnvironment : IMarshaller
	{
		int ManagedThreadID { get; }

		/// <summary>ManagedThreadID under the spelling newer callers use.</summary>
		int ManagedThreadId => ManagedThreadID;

		SynchronizationContext SynchronizationContext { get; }

		TaskScheduler TaskScheduler { get; }

		/// <summary>Posts the action to this thread (see ThreadEnvironmentExtensions.MarshalAsync).</summary>
		Task IMarshaller.MarshalAsync(Action action)
		{
			return ThreadEnvironmentExtensions.MarshalAsync(this, action);
		}
	}
}
