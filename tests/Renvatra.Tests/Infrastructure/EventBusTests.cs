/*
 * Tests an in-process event bus whose events are keyed by a topic string and an event name. The
 * tests cover typed and untyped subscriptions, payloads carried as dictionaries, and
 * request/response with cancellation. Each test builds its own EventBusService with a null
 * constructor argument, subscribes handlers, publishes, and then asserts on what the handlers
 * collected, so no bus state crosses tests.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using EventBus.Extensions;
using EventBus.Request.Publish;
using EventBus.Request.Subscribe;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    public class EventBusTests
    {
        /// <summary>
        /// Coins both writes itself to and reads itself from a dictionary under the "amount" key,
        /// so it can serve as the publisher's payload and as a responder's argument and result.
        /// </summary>
        private class Coins : IFastSerializable, IFastDeserializable
        {
            public int Amount;

            public IDictionary<string, object> Serialize() => new Dictionary<string, object> { { "amount", Amount } };

            public void Deserialize(IDictionary<string, object> data) => Amount = (int)data["amount"];
        }

        /// <summary>
        /// OtherModuleCoins can only read and shares nothing with Coins but the "amount" key, so a
        /// value that reaches it must have travelled through the dictionary.
        /// </summary>
        private class OtherModuleCoins : IFastDeserializable
        {
            public int Amount;

            public void Deserialize(IDictionary<string, object> data) => Amount = (int)data["amount"];
        }

        [Fact]
        public void Published_data_reaches_the_subscribers_of_its_event_until_they_unsubscribe()
        {
            var bus = new EventBusService(null);
            var got = new List<int>();
            var simple = 0;
            // The typed subscriber receives only payloads that are ints, while the simple one
            // counts every publish of the event whatever it carries.
            IDisposable subscription = bus.Subscribe<int>("SM.Arena", "Coins", got.Add);
            bus.SubscribeSimple("SM.Arena", "Coins", () => simple++);

            bus.Publish("SM.Arena", "Coins", 5);
            bus.Publish("SM.Arena", "Other", 6);
            bus.Publish("SM.Arena", "Coins", "not an int");
            subscription.Dispose();
            bus.Publish("SM.Arena", "Coins", 7);

            // Trace: 5 reaches got; 6 goes to another event; the string is not an int; 7 comes
            // after Dispose. The simple handler, never disposed, counts 5, the string and 7, which
            // gives 3.
            Assert.Equal(new[] { 5 }, got);
            Assert.Equal(3, simple);
        }

        [Fact]
        public void A_failing_handler_does_not_stop_the_others()
        {
            var bus = new EventBusService(null);
            var got = 0;
            // The first handler throws, and the assertion shows the bus still calls the second
            // one.
            bus.SubscribeSimple("T", "E", () => throw new InvalidOperationException("boom"));
            bus.SubscribeSimple("T", "E", () => got++);

            bus.PublishSimple("T", "E");

            Assert.Equal(1, got);
        }

        [Fact]
        public void Serialized_data_reaches_a_subscriber_as_its_own_type()
        {
            var bus = new EventBusService(null);
            OtherModuleCoins got = null;
            bus.SubscribeDeserializableData<OtherModuleCoins>("SM.Bank", "Balance", c => got = c);

            // Published as Coins and received as OtherModuleCoins, with 7 carried under "amount".
            bus.SerializeAndPublish("SM.Bank", "Balance", new Coins { Amount = 7 });

            Assert.Equal(7, got.Amount);
        }

        [Fact]
        public async Task A_request_is_answered_by_its_responder_in_the_requesters_own_type()
        {
            var bus = new EventBusService(null);
            // The responder gets its argument as Coins and answers with twice its amount.
            bus.SubscribeRequest<Coins, Coins>("SM.Bank", "Double", (arg, cts) => Task.FromResult(new Coins { Amount = arg.Amount * 2 }));

            // The caller asks for OtherModuleCoins, so 21 sent as Coins comes back doubled to 42
            // in the caller's type.
            var request = bus.PublishRequest<OtherModuleCoins>("SM.Bank", "Double", new Coins { Amount = 21 });

            Assert.Equal(42, (await request.Task).Amount);
            Assert.False(request.IsCanceled);
        }

        [Fact]
        public async Task A_request_nobody_answers_ends_cancelled_and_the_safe_form_gives_default()
        {
            var bus = new EventBusService(null);

            // With no responder, the task completes with null instead of throwing, and the request
            // reports itself cancelled.
            var request = bus.PublishRequest<Coins>("SM.Bank", "Nobody");
            Assert.Null(await request.Task);
            Assert.True(request.IsCanceled);

            bus.SubscribeRequest<Coins, Coins>("SM.Bank", "Fails", (arg, cts) => throw new InvalidOperationException("down"));
            // A responder that throws makes PublishRequestSafe yield the default, null.
            Assert.Null(await bus.PublishRequestSafe<Coins>("SM.Bank", "Fails", new Coins()));
        }

        [Fact]
        public async Task Cancelling_the_token_cancels_the_request_and_the_responders_token()
        {
            var bus = new EventBusService(null);
            CancellationTokenSource responderCts = null;
            bus.SubscribeRequest<Coins, Coins>("SM.Bank", "Slow", async (arg, cts) =>
            {
                responderCts = cts;
                // The empty continuation swallows the cancellation, so the responder returns
                // normally; the request must still end cancelled.
                await Task.Delay(Timeout.Infinite, cts.Token).ContinueWith(t => { });
                return arg;
            });
            var tokenSource = new CancellationTokenSource();

            var request = bus.PublishRequest<Coins>("SM.Bank", "Slow", new Coins(), tokenSource.Token);
            // Cancelling the caller's token right after publishing must reach the
            // CancellationTokenSource that was handed to the responder.
            tokenSource.Cancel();

            Assert.Null(await request.Task);
            Assert.True(request.IsCanceled);
            Assert.True(responderCts.IsCancellationRequested);
        }
    }
}
