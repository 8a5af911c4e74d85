/*
 * Tests TaskUtils. FromEvent completes with the first event argument or is cancelled by its token,
 * and it unsubscribes in both cases. CancelOnTaskCompletedSource cancels once its task ends. Run
 * counts a task as running until it ends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Xunit;

namespace Renvatra.Tests.Common
{
    /// <summary>
    /// xUnit does not run classes of one collection in parallel. So other classes in this
    /// collection cannot change the static RunningTasks count during these tests.
    /// </summary>
    [Collection("Android device")] // the app's runs use the same counts
    public class TaskUtilsTests
    {
        private event Action<float> FramePulsate;

        [Fact]
        public async Task FromEventCompletesWithFirstArgumentAndUnsubscribes()
        {
            var task = TaskUtils.FromEvent<float>(a => FramePulsate += a, a => FramePulsate -= a);
            Assert.False(task.IsCompleted);

            FramePulsate(0.5f);

            Assert.Equal(0.5f, await task);
            // The event field is null again only if FromEvent removed the handler it added.
            Assert.Null(FramePulsate);
        }

        [Fact]
        public async Task FromEventIsCancelledByTokenAndUnsubscribes()
        {
            var cts = new CancellationTokenSource();
            var task = TaskUtils.FromEvent<float>(a => FramePulsate += a, a => FramePulsate -= a, cts.Token);

            cts.Cancel();

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => task);
            Assert.Null(FramePulsate);
        }

        [Fact]
        public async Task CancelOnTaskCompletedSourceCancelsWhenTaskEnds()
        {
            var tcs = new TaskCompletionSource<bool>();
            var source = TaskUtils.CancelOnTaskCompletedSource(tcs.Task);
            Assert.False(source.IsCancellationRequested);

            tcs.SetResult(true);
            // Yield gives a continuation on the task's completion a chance to run before the
            // check.
            await Task.Yield();

            Assert.True(source.IsCancellationRequested);
        }

        [Fact]
        public async Task RunCountsRunningTaskUntilItEnds()
        {
            var release = new ManualResetEventSlim();
            var started = new ManualResetEventSlim();
            // started makes sure the body is running before the count is read, and release keeps
            // it running until the count has been read.
            var task = TaskUtils.Run(() => { started.Set(); release.Wait(); });
            started.Wait();

            var running = TaskUtils.RunningTasks;
            Assert.True(running >= 1);
            release.Set();
            await task;
            Assert.Equal(running - 1, TaskUtils.RunningTasks);
        }
    }
}
