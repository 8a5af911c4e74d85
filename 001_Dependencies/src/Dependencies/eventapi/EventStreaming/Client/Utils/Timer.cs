/*
 * Repeating timer built on a cancellation source. After dueTime it calls the callback, waits for
 * period, and repeats until cancelled; Dispose cancels it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EventStreaming.Utils
{
    internal delegate void TimerCallback(object state);

    internal sealed class Timer : CancellationTokenSource
    {
        internal Timer(TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period)
        {
            // Cancelling during the first delay skips the loop entirely through
            // OnlyOnRanToCompletion. Later waits ignore the token, so a cancel takes effect only
            // after the current wait ends.
            Task.Delay(dueTime, Token).ContinueWith(async (t, s) =>
            {
                var tuple = (Tuple<TimerCallback, object>)s;

                while (IsCancellationRequested == false)
                {
                    tuple.Item1(tuple.Item2);
                    await Task.Delay(period).ConfigureAwait(false);
                }
            }, Tuple.Create(callback, state), CancellationToken.None,
                TaskContinuationOptions.OnlyOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Cancel();

            base.Dispose(disposing);
        }
    }
}
