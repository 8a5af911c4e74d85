/*
 * Pins down the task helpers. Then runs its step after the source task, on the given scheduler. A
 * cancelled token skips the step. Catch turns a failure into the fallback value. A cancelled
 * ProperWaitAsync takes no slot.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nito.AsyncEx;
using SYDENOR.Common;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class TaskExtensionsTests
    {
        [Fact]
        public async Task Then_runs_its_next_step_after_the_first_task_on_the_given_scheduler()
        {
            // A fresh pair's exclusive scheduler is a distinct object, so Assert.Same can show
            // that the step ran on it and not on the default scheduler.
            var scheduler = new ConcurrentExclusiveSchedulerPair().ExclusiveScheduler;
            var first = new TaskCompletionSource<int>();
            TaskScheduler ranOn = null;
            var seen = 0;

            var then = first.Task.Then(v => { seen = v; ranOn = TaskScheduler.Current; }, CancellationToken.None, scheduler);
            Assert.False(then.IsCompleted);
            first.SetResult(7);
            await then;

            Assert.Equal(7, seen);
            Assert.Same(scheduler, ranOn);
        }

        [Fact]
        public async Task Then_skips_its_next_step_once_the_token_is_cancelled()
        {
            var ran = false;

            // The token is created already cancelled, so the step is skipped even though the
            // source task has already completed.
            await Task.FromResult(1).Then(v => { ran = true; }, new CancellationToken(true));

            Assert.False(ran);
        }

        [Fact]
        public async Task Catch_hands_a_failure_to_its_handler_and_returns_the_error_value()
        {
            Exception caught = null;

            var result = await Task.FromException<int>(new InvalidOperationException("lost"))
                .Catch(e => { caught = e; }, -1, CancellationToken.None);

            Assert.Equal(-1, result);
            Assert.Equal("lost", caught.Message);
        }

        [Fact]
        public async Task Catch_of_one_exception_type_lets_another_type_through()
        {
            var handled = false;
            // Catch with an explicit exception type handles only that type. The TimeoutException
            // reaches the awaiter, and the handler is never called.
            var task = Task.FromException<int>(new TimeoutException())
                .Catch<int, InvalidOperationException>(e => { handled = true; }, -1, CancellationToken.None);

            await Assert.ThrowsAsync<TimeoutException>(() => task);
            Assert.False(handled);
        }

        [Fact]
        public async Task ProperWaitAsync_cancelled_while_waiting_leaves_the_semaphore_taken()
        {
            var semaphore = new AsyncSemaphore(1);
            await semaphore.WaitAsync();
            var cts = new CancellationTokenSource();

            // The single slot was taken above, so this wait blocks until the token is cancelled.
            // The count staying at 0 shows the cancelled wait neither took nor freed a slot.
            var waiting = semaphore.ProperWaitAsync(cts.Token);
            cts.Cancel();

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => waiting);
            Assert.Equal(0L, semaphore.CurrentCount);
        }
    }
}
