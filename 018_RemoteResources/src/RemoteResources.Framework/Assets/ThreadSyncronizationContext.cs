/*
 * Provides a SynchronizationContext that queues posted callbacks for one worker thread to drain.
 * Post adds a callback under a lock and signals the shared wait handle, so the worker can wake and
 * call Process, which runs queued actions until the queue is empty. Send runs the callback inline
 * on the thread registered with SetWorkingThread; on any other thread it posts the callback and
 * blocks until the worker has run it, then rethrows any failure wrapped in an AggregateException.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace RemoteResources
{
    public class ThreadSyncronizationContext : SynchronizationContext
    {
        private readonly ManualResetEventSlim _waitHandle;
        private readonly Queue<Action> _queue = new Queue<Action>();
        /// <summary>
        /// Stays -1 until SetWorkingThread is called, so before that Send always queues and waits.
        /// </summary>
        private int _workingThreadId = -1;

        public ThreadSyncronizationContext(ManualResetEventSlim waitHandle)
        {
            _waitHandle = waitHandle;
        }

        public void SetWorkingThread(int threadId)
        {
            _workingThreadId = threadId;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_queue)
            {
                _queue.Enqueue(() => d(state));
            }
            _waitHandle.Set();
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == _workingThreadId)
            {
                d(state);
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim(false))
            {
                Post(_ =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, null);
                // Blocks the caller until the worker runs the callback; if no thread calls
                // Process, this wait does not return.
                done.Wait();
            }
            if (error != null)
            {
                throw new AggregateException(error);
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            // Returns this same instance, so every copy shares one queue and one working thread.
            return this;
        }

        public void Process()
        {
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    if (_queue.Count == 0)
                    {
                        return;
                    }
                    action = _queue.Dequeue();
                }
                action();
            }
        }
    }
}
