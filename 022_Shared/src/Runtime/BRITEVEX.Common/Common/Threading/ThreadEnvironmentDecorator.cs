/*
 * Exposes a wrapped thread environment through the Core.Threading.IThreadEnvironment interface.
 * Each property reads through to the wrapped instance on every access, so nothing is cached and
 * later changes in the wrapped instance show through.
 */
using Evtero.Threading;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common
{
    public class ThreadEnvironmentDecorator : Core.Threading.IThreadEnvironment
    {
        private readonly IThreadEnvironment _threadEnvironment;

        public ThreadEnvironmentDecorator(IThreadEnvironment threadEnvironment)
        {
            _threadEnvironment = threadEnvironment;
        }

        public int ManagedThreadId => _threadEnvironment.ManagedThreadId;

        public SynchronizationContext SynchronizationContext => _threadEnvironment.SynchronizationContext;

        public TaskScheduler TaskScheduler => _threadEnvironment.TaskScheduler;
    }
}
