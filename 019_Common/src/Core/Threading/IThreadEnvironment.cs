/*
 * Exposes a thread's id together with its synchronization context and task scheduler.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Core.Threading
{
    public interface IThreadEnvironment
    {
        int ManagedThreadId { get; }

        SynchronizationContext SynchronizationContext { get; }

        TaskScheduler TaskScheduler { get; }
    }
}
