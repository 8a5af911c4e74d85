using System.Threading;
using System.Threading.Tasks;

namespace Evtero.Threading
{
	/// <summary>
	/// A thread with its synchronization context and task scheduler (the game thread, the main thread...).
	/// </summary>
	public interface IThreadEnvironment
	{
		int ManagedThreadID { get; }

		/// <summary>ManagedThreadID under the spelling newer callers use.</summary>
		int ManagedThreadId => ManagedThreadID;

		SynchronizationContext SynchronizationContext { get; }

		TaskScheduler TaskScheduler { get; }
	}
}
