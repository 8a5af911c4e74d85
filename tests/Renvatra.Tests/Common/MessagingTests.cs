/*
 * Tests Messenger over an in-memory connection that wraps an id, a type and a payload into a JSON
 * frame and hands the frame to each raw handler. The messenger's converter reads the frame as
 * RenvatraJsonMessageDto and passes it to the subscribers of its type. The tests cover delivery by
 * type and ending it by disposing the token, replay of the last message to a late subscriber, and
 * SessionsKilledService hearing session.outdated through a messaging service that only wraps the
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Arena.SessionsKilled.Service;
using BRITEVEX.Messaging;
using Messaging;
using Newtonsoft.Json;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class MessagingTests
    {
        // The connection's side: raw JSON frames as the server sends them.
        private class RawConnection : IRawMessenger<string>
        {
            /// <summary>
            /// The raw handlers in the order they subscribed; Unsubscribe removes one by reference.
            /// </summary>
            private readonly List<Func<string, Task<bool>>> _handlers = new List<Func<string, Task<bool>>>();

            public Task<RawSubscriptionToken<string>> Subscribe(Func<string, Task<bool>> asyncHandler, MessageReplayMode replayMode)
            {
                _handlers.Add(asyncHandler);
                return Task.FromResult(new RawSubscriptionToken<string>(this, asyncHandler));
            }

            public void Unsubscribe(Func<string, Task<bool>> asyncHandler) => _handlers.Remove(asyncHandler);

            /// <summary>
            /// Returns whether any handler took the frame; every handler gets it, since the call
            /// stays on the right of the |=.
            /// </summary>
            public bool Receive(string id, string type, object payload)
            {
                var frame = JsonConvert.SerializeObject(new { id, type, payload });
                var taken = false;
                // Iterates a copy, so a handler that subscribes or unsubscribes during delivery
                // does not change the list being walked.
                foreach (var handler in _handlers.ToArray())
                    taken |= handler(frame).Result;
                return taken;
            }
        }

        private class JsonFrameExtractor : IRawMessagePayloadExtractor<string, RenvatraJsonMessageDto>
        {
            public RenvatraJsonMessageDto GetRawPayload(string rawMessage) => JsonConvert.DeserializeObject<RenvatraJsonMessageDto>(rawMessage);
        }

        private static Messenger<string, JsonPayload> CreateMessenger(RawConnection connection) =>
            new Messenger<string, JsonPayload>(connection, new RenvatraJsonConverter<string>(new JsonFrameExtractor()), null, null);

        [Fact]
        public async Task Messages_reach_the_handlers_subscribed_to_their_type_until_the_token_is_disposed()
        {
            var connection = new RawConnection();
            var messenger = CreateMessenger(connection);
            var got = new List<string>();
            var token = await messenger.Subscribe<Dictionary<string, string>>(m =>
            {
                got.Add(m.MessageId + ":" + m.Payload["text"]);
                return Task.FromResult(true);
            }, "chat");

            Assert.True(connection.Receive("1", "chat", new { text = "hi" }));
            // No handler is subscribed to bonus, so nothing takes it.
            Assert.False(connection.Receive("2", "bonus", new { text = "other type" }));
            token.Dispose();
            // Disposing the token removed the subscription, so a later chat message is not taken.
            Assert.False(connection.Receive("3", "chat", new { text = "after dispose" }));

            Assert.Equal(new[] { "1:hi" }, got);
        }

        [Fact]
        public async Task A_late_subscriber_asking_for_the_last_message_gets_it_replayed()
        {
            var connection = new RawConnection();
            var messenger = CreateMessenger(connection);
            // Both messages arrive before anyone subscribes to balance.
            connection.Receive("1", "balance", 100);
            connection.Receive("2", "balance", 250);

            var got = new List<int>();
            // LastMessage replays only the latest of the earlier messages, 250, not 100.
            await messenger.Subscribe<int>(m => { got.Add(m.Payload); return Task.FromResult(true); }, "balance", MessageReplayMode.LastMessage);

            Assert.Equal(new[] { 250 }, got);
        }

        [Fact]
        public void The_sessions_killed_service_hears_the_session_outdated_message()
        {
            var connection = new RawConnection();
            var service = new SessionsKilledService(new MessagingServiceOf(CreateMessenger(connection)));
            string killed = null;
            service.SessionsKilledMessageReceived += s => killed = s;

            // The service takes the session.outdated frame and passes its sessionId to
            // SessionsKilledMessageReceived.
            Assert.True(connection.Receive("8", "session.outdated", new { userId = "u1", sessionId = "s-1" }));
            Assert.Equal("s-1", killed);
        }

        /// <summary>
        /// A messaging service that only exposes the messenger: it reports itself connected and
        /// enabled, Connect and Disconnect finish at once, the Connected and Disconnected events
        /// keep no handlers, and FromMessagingDisconnected never completes.
        /// </summary>
        private class MessagingServiceOf : IRenvatraMessagingService
        {
            public MessagingServiceOf(IMessenger messenger) => Messenger = messenger;
            public IMessenger Messenger { get; }
            public event Action Connected { add { } remove { } }
            public event Action<MessagingDisconnectedEventArgs> Disconnected { add { } remove { } }
            public bool IsEnabled => true;
            public bool IsConnected => true;
            public bool IsSecureConnection => false;
            public MessagingState State => MessagingState.Connected;
            public string ProtocolName => "test";
            public TimeSpan? Latency => null;
            public Task<MessagingConnectResult> Connect(System.Threading.CancellationToken cancellationToken = default) => Task.FromResult(new MessagingConnectResult());
            public Task<MessagingDisconnectResult> Disconnect(System.Threading.CancellationToken cancellationToken = default) => Task.FromResult(new MessagingDisconnectResult());
            public Task FromMessagingConnected() => Task.CompletedTask;
            public Task<MessagingDisconnectedEventArgs> FromMessagingDisconnected() => new TaskCompletionSource<MessagingDisconnectedEventArgs>().Task;
            public void Dispose() { }
        }
    }
}
