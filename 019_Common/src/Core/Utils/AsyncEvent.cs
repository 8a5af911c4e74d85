/*
 * Event whose handlers return tasks; firing awaits each handler in turn. Handlers are added and
 * removed without locks, by retrying a compare-and-swap until no other thread has changed the
 * delegate in between.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Utils
{
    public class AsyncEvent
    {
        /// <summary>
        /// Starts with a handler that returns a completed task, so Fire has a handler list even
        /// with no subscribers.
        /// </summary>
        private Func<Task> _fired = () => TaskUtils.CompletedTask;

        public event Func<Task> Fired
        {
            add
            {
                Func<Task> comparand;
                var current = _fired;
                do
                {
                    comparand = current;
                    current = Interlocked.CompareExchange(ref _fired, (Func<Task>)Delegate.Combine(comparand, value), comparand);
                }
                while (current != comparand);
            }
            remove
            {
                Func<Task> comparand;
                var current = _fired;
                do
                {
                    comparand = current;
                    current = Interlocked.CompareExchange(ref _fired, (Func<Task>)Delegate.Remove(comparand, value), comparand);
                }
                while (current != comparand);
            }
        }

        public async Task Fire()
        {
            // Reads the delegate once, so subscriptions made during Fire apply to the next Fire; a
            // throwing handler stops the remaining ones.
            foreach (var handler in _fired.GetInvocationList().Cast<Func<Task>>())
                await handler();
        }
    }
}
