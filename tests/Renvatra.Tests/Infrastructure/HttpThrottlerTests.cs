/*
 * Drives HttpThrottler in sequential mode with a single slot. The first lock is held while three
 * more waiters line up, and one of them is then cancelled. The test checks that the slot passes to
 * the remaining waiters in the order they asked and that the on-air count drops back to zero.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Http;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class HttpThrottlerTests
    {
        [Fact]
        public async Task Sequential_requests_get_the_slot_one_at_a_time_in_order_and_a_cancelled_one_gives_way()
        {
            var throttler = new HttpThrottler(HttpServiceMode.SequencialRequests, 1);
            var order = new List<string>();
            IDisposable first = await throttler.AcquireRequestLock(CancellationToken.None);
            var cts = new CancellationTokenSource();
            Task<IDisposable> cancelled = throttler.AcquireRequestLock(cts.Token);
            // Each continuation releases its lock, which lets the next waiter take the slot.
            Task second = throttler.AcquireRequestLock(CancellationToken.None).ContinueWith(t => { lock (order) order.Add("second"); t.Result.Dispose(); });
            Task third = throttler.AcquireRequestLock(CancellationToken.None).ContinueWith(t => { lock (order) order.Add("third"); t.Result.Dispose(); });

            // Only the held lock counts as on air; the three waiters do not.
            Assert.Equal(1, throttler.RequestsOnAir);
            cts.Cancel();
            // A cancelled waiter ends with OperationCanceledException and never takes the slot.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => cancelled);
            // Releasing the first lock hands the slot to second, and second's release hands it to
            // third.
            first.Dispose();
            // The five-second limit turns a hang into a test failure.
            await Task.WhenAll(second, third).WaitAsync(TimeSpan.FromSeconds(5));

            Assert.Equal(new[] { "second", "third" }, order);
            Assert.Equal(0, throttler.RequestsOnAir);
        }
    }
}
