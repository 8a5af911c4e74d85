/*
 * Drives polling tasks from the game's frame pulse. CreatePollingTask, guarded to the main thread,
 * adds each task to a list. On every frame OnUpdate subtracts the frame time from each task's
 * remaining Elapsed time, calls Poll once it falls below zero, and then resets it to the task's
 * Interval. When a task is disposed, its removal is queued onto the game thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Src.Utils;
using Evtero.Threading;
using XLog;

namespace SYDENOR.Common.Utils.Polling.Implementation
{
    public class PollingService : IPollingService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PollingService");
        private readonly IThreadEnvironment _gameThreadEnvironment;
        private readonly IFramePulse _framePulse;
        private readonly List<IPollingTaskImpl> _tasksList = new List<IPollingTaskImpl>();

        public PollingService(Game game)
        {
            _framePulse = game.FramePulse;
            _framePulse.FramePulsate += OnUpdate;
            _gameThreadEnvironment = game.Platform.GameThreadEnvironment;
        }

        /// <summary>
        /// Must be called from game thread(main thread)
        /// </summary>
        public IPollingTask<T> CreatePollingTask<T>(TimeSpan pollInterval, Func<System.Threading.CancellationToken, System.Threading.Tasks.Task<T>> pollingFunction,
            bool runImmediately = true)
        {
            Guard.EnsureThread(Guard.ThreadType.MainThread);

            Log.Info($"Create polling task for {typeof(T).FullName}");
            var task = new PollingTask<T>(pollInterval, pollingFunction, runImmediately);
            _tasksList.Add(task);

            task.Disposing += () =>
            {
                // A task disposed mid-run can still be polled from later snapshots until this
                // queued removal executes.
                _gameThreadEnvironment.MarshalAsync(() =>
                {
                    Log.Info($"Remove task {typeof(T).FullName}");
                    _tasksList.Remove(task);
                });
            };

            return task;
        }

        private void OnUpdate(float frameTime)
        {
            foreach (var pollingTask in _tasksList.ToArray())
            {
                // frameTime is treated as milliseconds. At 16 ms per frame, a 1 s interval polls
                // on the 63rd frame after a reset, because polling waits for Elapsed to go
                // negative rather than merely reach zero.
                pollingTask.Elapsed = new TimeSpan(pollingTask.Elapsed.Ticks - (long)(frameTime * TimeSpan.TicksPerMillisecond));

                if (pollingTask.Elapsed.Ticks >= 0) continue;

                pollingTask.Poll();
                pollingTask.Elapsed = pollingTask.Interval;
            }
        }

        /// <summary>
        /// Only detaches from the frame pulse; registered tasks remain in the list.
        /// </summary>
        public void Dispose()
        {
            _framePulse.FramePulsate -= OnUpdate;
        }
    }
}
