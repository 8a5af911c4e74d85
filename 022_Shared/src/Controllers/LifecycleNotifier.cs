/*
 * Tracks a component's lifecycle state and exposes tasks that complete when it has started and
 * when it has stopped. Starting and Stopping each swap in a new task for the opposite phase once
 * that task has completed, so each start and stop cycle gets fresh tasks to await. Started and
 * Stopped complete the current tasks. Every transition runs under a lock on the cancellation
 * source, and once Dispose cancels that source all transitions are ignored.
 */
using Nito.AsyncEx;
using SYDENOR.Common.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace SYDENOR.Common.Controllers
{
    public class LifecycleNotifier : ILifecycleStateAware, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(typeof(LifecycleNotifier).ToString());

        private readonly CancellationTokenSource _cancellation;
        private TaskCompletionSource _started;
        private TaskCompletionSource _stopped;
        public LifecycleNotifier()
        {
            _cancellation = new CancellationTokenSource();
            _started = new TaskCompletionSource(_cancellation);
            _stopped = new TaskCompletionSource(_cancellation);
        }

        public LifecycleState LifecycleState { get; private set; }

        public Task LifecycleStarted
        {
            get
            {
                return _started.Task;
            }
        }

        /// <summary>
        /// ControllerBase.StopAsync awaits this task for controllers that implement
        /// ILifecycleStateAware.
        /// </summary>
        public Task LifecycleStopped
        {
            
            get
            {
                return _stopped.Task;
            }
        }

        public void Dispose()
        {
            lock (_cancellation)
            {
                LifecycleState = LifecycleState.Undefined;
                _cancellation.Cancel();
                _cancellation.Dispose();
            }
         
        }

        public void Starting()
        {
            Lock(() =>
            {
                // Only a completed stop task is replaced, so callers still awaiting an unfinished
                // one are released by the next Stopped.
                if (LifecycleStopped.IsCompleted)
                {
                    _stopped = new TaskCompletionSource(_cancellation);
                }

                LifecycleState = LifecycleState.Starting;
            });
        }

        public void Started()
        {
            Lock(() =>
            {
                // Fails when Started is called twice without a Stopping between the calls. The
                // failure is logged, and the state still moves to Started.
                if (!_started.TrySetResult())
                {
                    Log.Error(LogCategory.Machine,  "Started set result failed");
                }

            
                LifecycleState = LifecycleState.Started;
            });
        }

        public void Stopping()
        {
            Lock(() =>
            {
                if (LifecycleStarted.IsCompleted)
                {
                    _started = new TaskCompletionSource(_cancellation);
                }

                LifecycleState = LifecycleState.Stopping;
            });
        }

        public void Stopped()
        {
            Lock(() =>
            {
                if (!_stopped.TrySetResult())
                {
                    Log.Error(LogCategory.Machine, "Stopped set result failed");
                }

                LifecycleState = LifecycleState.Stopped;
            });
        }

        /// <summary>
        /// Cancellation is checked before and after taking the lock, so a transition racing with
        /// Dispose does nothing once cancellation is requested.
        /// </summary>
        private void Lock(Action action)
        {
            if (_cancellation.IsCancellationRequested)
            {
                return;
            }

            lock (_cancellation)
            {
                if (_cancellation.IsCancellationRequested)
                {
                    return;
                }

                action();
            }
        }
    }
}
