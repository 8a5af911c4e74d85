using System.Threading;
using System.Threading.Tasks;

namespace Core.Threading
{
    /// <summary>
    /// A thread as Core's services see it: its id, synchronization context and task scheduler
    /// (SYDENOR.Common.ThreadEnvironmentDecorator hands Evtero's thread environment on as this).
    /// </summary>
    public interface IThreadEnvironment
    {
        int ManagedThreadId { get; }

        SynchronizationContext SynchronizationContext { get; }

        TaskScheduler TaskScheduler { get; }
    }
}
