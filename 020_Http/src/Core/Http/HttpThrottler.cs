/*
 * Limits how many HTTP requests run at once: AcquireRequestLock returns a disposable lock at once
 * while under the limit, or otherwise queues a waiter completed in FIFO order as earlier locks are
 * disposed. Release hands the slot straight to the next waiter, so the in-flight count drops only
 * when no waiter is left. In ParallelRequests mode the limit is int.MaxValue, so NullThrottler
 * never queues.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Http
{
    public class HttpThrottler
    {
        public static readonly HttpThrottler NullThrottler = new HttpThrottler(HttpServiceMode.ParallelRequests, int.MaxValue);

        private readonly object _lock = new object();
        private readonly Queue<TaskCompletionSource<IDisposable>> _waiting = new Queue<TaskCompletionSource<IDisposable>>();
        private readonly int _maxRequestsOnAir;
        private int _requestsOnAir;

        public HttpThrottler(HttpServiceMode mode, int maxRequestsOnAir)
        {
            // Sequential mode raises the limit to at least 1, e.g. 0 or -3 becomes 1; parallel
            // mode ignores maxRequestsOnAir.
            _maxRequestsOnAir = mode == HttpServiceMode.SequencialRequests ? Math.Max(1, maxRequestsOnAir) : int.MaxValue;
        }

        public int RequestsOnAir
        {
            get { lock (_lock) return _requestsOnAir; }
        }

        public Task<IDisposable> AcquireRequestLock(CancellationToken token)
        {
            TaskCompletionSource<IDisposable> waiter;
            lock (_lock)
            {
                token.ThrowIfCancellationRequested();
                // The empty-queue check keeps a new caller from overtaking earlier waiters.
                if (_requestsOnAir < _maxRequestsOnAir && _waiting.Count == 0)
                {
                    _requestsOnAir++;
                    return Task.FromResult<IDisposable>(new RequestLock(this));
                }
                // Asynchronous continuations keep the caller's code from running inside Release's
                // lock when the waiter is completed.
                waiter = new TaskCompletionSource<IDisposable>(TaskCreationOptions.RunContinuationsAsynchronously);
                _waiting.Enqueue(waiter);
            }
            if (token.CanBeCanceled)
            {
                // Cancellation completes the waiter as cancelled; Release later skips it because
                // TrySetResult fails.
                token.Register(() => waiter.TrySetCanceled(token));
            }
            return waiter.Task;
        }

        private void Release()
        {
            lock (_lock)
            {
                while (_waiting.Count > 0)
                {
                    // Handing the slot over leaves _requestsOnAir unchanged; a cancelled waiter
                    // returns false and the loop tries the next.
                    if (_waiting.Dequeue().TrySetResult(new RequestLock(this)))
                    {
                        return;
                    }
                }
                _requestsOnAir--;
            }
        }

        private sealed class RequestLock : IDisposable
        {
            private HttpThrottler _owner;

            public RequestLock(HttpThrottler owner)
            {
                _owner = owner;
            }

            public void Dispose()
            {
                // Exchange makes Dispose idempotent, so disposing one lock twice frees only one
                // slot.
                Interlocked.Exchange(ref _owner, null)?.Release();
            }
        }
    }
}
