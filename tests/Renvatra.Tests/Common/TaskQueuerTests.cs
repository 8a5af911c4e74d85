/*
 * Checks a queue that runs at most the given number of jobs at once. Later jobs wait for a free
 * slot. A waiting job whose token is cancelled returns its fallback without running.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class TaskQueuerTests
    {
        [Fact]
        public async Task WorkBeyondTheLimitWaitsAndCancelledWaiterGetsCancelledResult()
        {
            // With a limit of 1, the first job holds the only slot until firstDownload is
            // completed.
            var queuer = new TaskQueuer(1);
            var firstDownload = new TaskCompletionSource<string>();
            var first = queuer.PerformInQueue(() => firstDownload.Task);

            var secondStarted = false;
            var second = queuer.PerformInQueue(() => { secondStarted = true; return Task.FromResult("second"); });
            var cts = new CancellationTokenSource();
            var third = queuer.PerformInQueue(() => Task.FromResult("third"), cts.Token, "cancelled");

            cts.Cancel();
            Assert.Equal("cancelled", await third);
            Assert.False(secondStarted);

            firstDownload.SetResult("first");
            Assert.Equal("first", await first);
            Assert.Equal("second", await second);
        }
    }
}
