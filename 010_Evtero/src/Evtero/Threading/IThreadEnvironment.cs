/*
 * Describes a thread by its id, synchronization context and task scheduler. Its default
 * MarshalAsync delegates to ThreadEnvironmentExtensions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Threading
{
	public interface IThreadEnvironment : IMarshaller
	{
		int ManagedThreadID { get; }

		int ManagedThreadId => ManagedThreadID;

		SynchronizationContext SynchronizationContext { get; }

		TaskScheduler TaskScheduler { get; }

		Task IMarshaller.MarshalAsync(Action action)
		{
			return ThreadEnvironmentExtensions.MarshalAsync(this, action);
		}
	}
}
