/*
 * Holds the caller's side of a request: a task that ends with a converted response, an exception,
 * or default(T) on cancellation. Complete, Fail and Cancel all go through TrySet calls, so the
 * first to finish wins and later calls change nothing. Cancellation comes from the caller's token,
 * from Dispose, or from the publisher when nobody accepts, and it also cancels the source handed
 * to the responder.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventBus.Events.Data;

namespace EventBus.Request
{
    public sealed class Request<T> : IDisposable
    {
        /// <summary>
        /// Continuations run asynchronously, so code awaiting Task does not run inside the
        /// responder's Complete or Fail call.
        /// </summary>
        private readonly TaskCompletionSource<T> _completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly CancellationTokenRegistration _registration;
        private volatile bool _isCanceled;

        internal Request(CancellationToken token)
        {
            // Registering with an already canceled token runs Cancel immediately, inside this
            // constructor.
            _registration = token.Register(Cancel);
        }

        public Task<T> Task => _completion.Task;

        public bool IsCanceled => _isCanceled;

        internal CancellationTokenSource Cancellation => _cancellation;

        internal void Complete(object response)
        {
            T result;
            if (FastData.TryConvert(response, out result))
            {
                _completion.TrySetResult(result);
            }
            else
            {
                _completion.TrySetException(new InvalidCastException($"Response {response?.GetType()} is not a {typeof(T)}"));
            }
        }

        internal void Fail(Exception ex)
        {
            _completion.TrySetException(ex);
        }

        internal void Cancel()
        {
            // Once the task has finished, Cancel neither sets IsCanceled nor cancels the
            // responder's source.
            if (_completion.Task.IsCompleted)
            {
                return;
            }
            _isCanceled = true;
            _cancellation.Cancel();
            // Cancellation gives default(T), not a canceled task; IsCanceled is the way to tell it
            // from a real result.
            _completion.TrySetResult(default(T));
        }

        public void Dispose()
        {
            // A pending request is canceled; a completed one keeps its result.
            Cancel();
            _registration.Dispose();
        }
    }
}
