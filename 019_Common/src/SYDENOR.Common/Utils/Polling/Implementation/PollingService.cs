/*
 * Drives polling tasks from the game's per-frame event. Each frame subtracts the frame's elapsed
 * time from every task's remaining time, and a task whose remaining time drops below zero is
 * polled and reset to its interval. Tasks created here stay registered until they raise Disposing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Evtero;

namespace SYDENOR.Common.Utils.Polling.Implementation
{
    public class PollingService : IPollingService
    {
        readonly List<IPollingTaskImpl> _tasksList = new List<IPollingTaskImpl>();

        public PollingService(Game game)
        {
            game.FramePulsate += OnUpdate;
        }

        public IPollingTask<T> CreatePollingTask<T>(TimeSpan pollInterval, Func<CancellationToken, Task<T>> pollingFunction)
        {
            var task = new PollingTask<T>(pollInterval, pollingFunction);
            _tasksList.Add(task);

            // Removal on dispose stops the task from being polled on later frames.
            task.Disposing += () => _tasksList.Remove(task);
            return task;
        }

        void OnUpdate(GameTime time)
        {
            foreach (var task in _tasksList)
            {
                task.Elapsed -= time.ElapsedTime;
                // The test is strictly below zero: after a reset to a 1 s interval, 0.5 s frames
                // leave 0.5 s, then 0 s, and poll on the third frame.
                if (task.Elapsed.Ticks < 0)
                {
                    task.Poll();
                    task.Elapsed = task.Interval;
                }
            }
        }
    }
}
