/*
 * Caches the result of an asynchronous polling function and shares one in-flight call among
 * callers. GetData returns the cached value once a non-null result exists; otherwise it joins the
 * running call or starts a new one. Poll is the fire-and-forget refresh that updates the cache and
 * raises DataUpdated. Interval and Elapsed are only stored here, and Dispose cancels the internal
 * token that Poll passes to the polling function.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core;
using XLog;

namespace SYDENOR.Common.Utils.Polling.Implementation
{
    internal class PollingTask<T> : IPollingTask<T>, IPollingTaskImpl
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PollingTask");

        private readonly Func<CancellationToken, Task<T>> _pollingFunction;

        private T _data;
        private bool _hasData;
        private Task<T> _currentTask;
        private readonly CancellationTokenSource _cancellationTokenSource;

        public async Task<T> GetDataSafe(CancellationToken cancellationToken, T defaultVal)
        {
            try
            {
                return await GetData(cancellationToken);
            }
            catch (AppException)
            {
                return defaultVal;
            }
        }

        public Task<T> GetData(CancellationToken cancellationToken)
        {
            // A null result leaves _hasData false, so later calls keep polling until a non-null
            // value arrives.
            if (_hasData) return Task.FromResult(_data);
            // Joins a call already running, so in that case the given cancellationToken is not
            // used.
            if (_currentTask != null) return _currentTask;

            return PollImpl(cancellationToken);
        }

        public DateTime LastUpdateTime { get; private set; }
        /// <summary>
        /// Events start with empty handlers so they can be raised without null checks.
        /// </summary>
        public event Action DataUpdated = () => { };
        public event Action Disposing = () => { };

        public PollingTask(TimeSpan pollInterval, Func<CancellationToken, Task<T>> pollingFunction, bool runImmediately)
        {
            Interval = pollInterval;
            _pollingFunction = pollingFunction;

            _cancellationTokenSource = new CancellationTokenSource();

            // With runImmediately false, Elapsed starts equal to Interval; otherwise it starts at
            // zero.
            if (!runImmediately)
                Elapsed = Interval;
        }

        public void Dispose()
        {
            // A cancelled source marks an earlier Dispose, so Disposing is raised once.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                Log.Warn("Double dispose!");
                return;
            }

            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();

            Disposing();
        }

        public TimeSpan Interval { get; set; }
        public TimeSpan Elapsed { get; set; }

        private async Task<T> PollImpl(CancellationToken cancellationToken)
        {
            // Stored before awaiting so concurrent GetData or Poll calls see the call in flight;
            // the finally clears it even on failure.
            _currentTask = _pollingFunction(cancellationToken);
            try
            {
                _data = await _currentTask;
                _hasData = _data != null;
                LastUpdateTime = DateTime.UtcNow;

                return _data;
            }
            finally
            {
                _currentTask = null;
            }
        }
        public async void Poll()
        {
            // Skips when a call is already running; being async void, callers cannot await it or
            // observe its failures.
            if (_currentTask != null) return;

            try
            {
                var cancellationToken = _cancellationTokenSource.Token;
                _currentTask = PollImpl(cancellationToken);
                await _currentTask;

                // Stops before DataUpdated if Dispose cancelled the source while the call ran.
                cancellationToken.ThrowIfCancellationRequested();
                DataUpdated();
            }
            catch (Exception)
            {
                // Logging exception will not make any sense:
                // 1) Task was cancelled by Polling.Dispose
                // 2) Exception occurred somewhere in the task while execution => Exceptions::Task{Unobserved, Observed}
                //      so, we don't need to log this exception again
            }
            finally
            {
                _currentTask = null;
            }
        }
    }
}
