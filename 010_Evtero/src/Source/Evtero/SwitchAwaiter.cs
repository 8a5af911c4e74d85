/*
 * Awaiter that resumes the awaiting code on a given SynchronizationContext. When that context is
 * already current, IsCompleted is true and the code continues synchronously; otherwise the
 * continuation is posted to the context.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Evtero
{
    public struct SwitchAwaiter : INotifyCompletion
    {
        private readonly SynchronizationContext _context;

        public SwitchAwaiter(SynchronizationContext context)
        {
            _context = context;
        }

        public bool IsCompleted
        {
            get
            {
                return _context == SynchronizationContext.Current;
            }
        }

        public void OnCompleted(Action action)
        {
            _context.Post(o =>
            {
                action();
            }, null);
        }

        /// <summary>
        /// Nothing to return; awaiting only moves execution to the context.
        /// </summary>
        public void GetResult() { }
    }
}
