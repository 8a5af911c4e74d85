/*
 * Runs work items one at a time. Proceed(item) hands the item back to run only when nothing is
 * running, and queues it otherwise. The parameterless Proceed, called when the running item
 * finishes, hands out the next queued item or marks the manager idle.
 */
using System.Collections.Generic;

namespace MinigameEngine.Core.Helpers
{
    public class QueueManager<T>
        where T:class
    {
        private readonly Queue<T> _queue = new Queue<T>();
        public bool IsStop;

        public bool IsBusy { get; private set; }

        public T Proceed(T item)
        {
            // A stopped manager drops the item instead of queueing it.
            if (IsStop)
            {
                return null;
            }

            if (IsBusy)
            {
                _queue.Enqueue(item);
                return null;
            }

            IsBusy = true;
            return item;
        }

        public T Proceed()
        {
            if (IsStop)
            {
                return null;
            }

            // Proceed(a) returns a; Proceed(b) then returns null and queues b; Proceed() returns
            // b; one more Proceed() returns null and clears IsBusy.
            if (_queue.Count > 0)
            {
                IsBusy = true;
                return _queue.Dequeue();
            }

            IsBusy = false;
            return null;
        }

        /// <summary>
        /// Queues without touching IsBusy, so queued items wait until the parameterless Proceed is
        /// called.
        /// </summary>
        public void Enqueue(T item)
        {
            _queue.Enqueue(item);    
        }

        public void Enqueue(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Enqueue(item);
            }
        }

        /// <summary>
        /// Resets IsBusy but leaves IsStop unchanged.
        /// </summary>
        public void Clear()
        {
            _queue.Clear();
            IsBusy = false;
        }
    }
}
