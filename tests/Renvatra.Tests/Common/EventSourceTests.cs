/*
 * Tests the event sources. A historical source replays its past values, in order, to a subscriber
 * that asks for them, and replays nothing after Clear. A subscription made with a cancellation
 * token gets no values once the token is cancelled.
 */
using System.Collections.Generic;
using System.Threading;
using Core.Events;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class EventSourceTests
    {
        [Fact]
        public void LateSubscriberWithReplayGetsPastValuesInOrder()
        {
            var source = new HistoricalEventSource<string>();
            source.Raise("initialized");
            source.Raise("failed");

            var seen = new List<string>();
            // The two past values are replayed at subscription, before the value raised next.
            source.SubscribeWithReplay(seen.Add);
            source.Raise("canceled");

            Assert.Equal(new[] { "initialized", "failed", "canceled" }, seen);
        }

        [Fact]
        public void ClearedHistoryIsNotReplayed()
        {
            var source = new HistoricalEventSource();
            source.Raise();
            // Clear drops the one recorded raise, so replay has nothing to deliver.
            source.Clear();

            var calls = 0;
            source.SubscribeWithReplay(() => calls++);

            Assert.Equal(0, calls);
        }

        [Fact]
        public void CancelledSubscriptionStopsDelivery()
        {
            var source = new EventSource<int>();
            var cts = new CancellationTokenSource();
            var seen = new List<int>();
            source.SubscribeWithCancellation(seen.Add, cts.Token);

            source.Raise(1);
            // After cancellation the subscription is off, so 2 is not delivered.
            cts.Cancel();
            source.Raise(2);

            Assert.Equal(new[] { 1 }, seen);
        }
    }
}
