/*
 * Base for services that poll one asynchronous call and republish its result. The constructor
 * schedules a polling task on the game thread with an initial interval. Each result is fetched
 * from that task and passed to ProcessData, which by default raises DataUpdated.
 * SetupPollingTask(ttf) disposes the current task and waits until the given expiry. It then lets
 * subclasses mark their data expired through SetExpiredModel and starts a new task, whose interval
 * is the refresh interval plus up to ten percent random jitter. Starting a new wait cancels the
 * previous one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Ext;
using Evtero.Threading;
using XLog;

namespace SYDENOR.Common.Utils.Polling
{
    public abstract class SingleTaskPollingServiceBase<T> : DisposableType
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SingleTaskPollingServiceBase");
        private readonly IPollingService _pollingService;
        private readonly IThreadEnvironment _gameThreadEnvironment;
        private readonly double _refreshIntervalMs;

        private IPollingTask<T> _pollingTask;
        private CancellationTokenSource _expirationCts;

        /// <summary>
        /// Initialised with an empty handler so Invoke needs no null check.
        /// </summary>
        public event Action<T> DataUpdated = a => { };

        protected abstract Task<T> SingleTask { get; }

        /// <summary>
        /// The first task uses initialIntervalMs and is created with runImmediately false; its
        /// creation is marshalled to the game thread.
        /// </summary>
        protected SingleTaskPollingServiceBase(IPollingService pollingService, IThreadEnvironment gameThreadEnvironment, double refreshIntervalMs, double initialIntervalMs)
        {
            _pollingService = pollingService;
            _gameThreadEnvironment = gameThreadEnvironment;
            _refreshIntervalMs = refreshIntervalMs;

            SetupPollingTaskInternal(initialIntervalMs);
        }

        /// <summary>
        /// ttf is compared with DateTime.UtcNow, so it must be in UTC, and past times give a zero
        /// delay. The delay is clamped to int.MaxValue milliseconds because Task.Delay rejects
        /// longer spans. If another call or ClearPollingTask cancels the wait, the method returns
        /// without creating a task.
        /// </summary>
        public async void SetupPollingTask(DateTime ttf)
        {
            ClearPollingTask();
            var timeToExprationMs = (ttf - DateTime.UtcNow).TotalMilliseconds;

            timeToExprationMs = timeToExprationMs < 0 ? 0 : timeToExprationMs;
            CancelExpirationCts();
            _expirationCts = new CancellationTokenSource();

            try
            {
                await Task.Delay(TimeSpan.FromMilliseconds(timeToExprationMs > int.MaxValue ? int.MaxValue : (int) timeToExprationMs), _expirationCts.Token);
            }
            catch (TaskCanceledException)
            {
                return;
            }

            SetExpiredModel();
            SetupPollingRandomized();
        }

        private void SetupPollingRandomized()
        {
            // Jitter is up to a tenth of the refresh interval: with 60,000 ms the new interval
            // lies between 60,000 and 65,999 ms.
            var randomizedTimeMs = (int)(_refreshIntervalMs / 10);
            var minutesFlaYourBro = _refreshIntervalMs + new Random().Next(0, randomizedTimeMs);

            SetupPollingTaskInternal(minutesFlaYourBro);
        }

        protected virtual void SetExpiredModel()
        {
        }

        /// <summary>
        /// Runs when the task raises DataUpdated: it awaits GetData and hands the result to
        /// ProcessData.
        /// </summary>
        private async void OnPollingTaskDataUpdated()
        {
            LogData("OnPollingTaskDataUpdated Data received.");
            var data = await _pollingTask.GetData();
            ProcessData(data);
        }

        protected virtual void ProcessData(T data)
        {
            DataUpdated.Invoke(data);
        }

        private void SetupPollingTaskInternal(double newInterval)
        {
            LogData($"Setup poller with new interval of {newInterval} milliseconds.");

            _gameThreadEnvironment.Marshal(() =>
            {
                _pollingTask = _pollingService.CreatePollingTask(TimeSpan.FromMilliseconds(newInterval), (token) =>
                {
                    // SingleTask is read inside the lambda, so the property is evaluated again on
                    // every poll and can supply a fresh task each time.
                    return SingleTask.WithCancellation(token);
                }, runImmediately: false);

                _pollingTask.DataUpdated += OnPollingTaskDataUpdated;
            });
        }

        /// <summary>
        /// Cancels any expiry wait, then detaches and disposes the current task. The field is
        /// cleared first, so a repeat call finds nothing to dispose.
        /// </summary>
        protected void ClearPollingTask()
        {
            LogData("Starting ClearPollingTask");
            CancelExpirationCts();
            if (_pollingTask != null)
            {
                var pollingTask = _pollingTask;
                _pollingTask = null;
                pollingTask.DataUpdated -= OnPollingTaskDataUpdated;
                pollingTask.Dispose();
            }
        }

        protected void LogData(string data)
        {
            Log.Info($"{GetType()} {data}");
        }

        private void CancelExpirationCts()
        {
            if (_expirationCts != null)
            {
                _expirationCts.Cancel();
                _expirationCts.Dispose();
                _expirationCts = null;
            }
        }

        /// <summary>
        /// Also passes the injected polling service to DisposeIfNotNull, so that service's lifetime
        /// ends with this object.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ClearPollingTask();
            _pollingService.DisposeIfNotNull();
            CancelExpirationCts();
        }
    }
}
