/*
 * Bundles a thread's SynchronizationContext, TaskScheduler and managed thread id for code that
 * needs to dispatch work to that thread. The one-argument constructor leaves the id at 0 and the
 * scheduler null. Because their setters are internal, those two can be filled in later only from
 * inside this assembly.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Evtero
{
    public class ThreadEnvironment : IThreadEnvironment
    {
        private readonly SynchronizationContext _context;

        public ThreadEnvironment(SynchronizationContext context)
        {
            _context = context;
        }

        public ThreadEnvironment(SynchronizationContext context, TaskScheduler scheduler, int managedThreadId)
        {
            _context = context;
            ManagedThreadID = managedThreadId;
            TaskScheduler = scheduler;
        }

        public int ManagedThreadID { get; internal set; }

        public SynchronizationContext SynchronizationContext
        {
            get { return _context; }
        }

        public TaskScheduler TaskScheduler { get; internal set; }
    }
}
