/*
 * Sends a typed Facebook error event through the event streaming service to a recording sender and
 * checks the flat data map the sender receives. The service is configured with one event entry
 * whose Fields map an output key to a variable name, and SetVariable supplies that variable's
 * value. The data is checked right after SendEvent without awaiting, with DispatchSize set to 1.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Social.Facebook.Events;
using EventStreaming;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class EventStreamEventTests
    {
        /// <summary>
        /// Keeps every event handed to the sender so that the test can inspect what the dispatcher
        /// produced.
        /// </summary>
        private class RecordingSender : IEventSender
        {
            public readonly List<EventModel> Sent = new List<EventModel>();

            public Task SendEvents(IEnumerable<EventModel> events)
            {
                Sent.AddRange(events);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public void A_key_value_event_reaches_the_sender_with_its_fields()
        {
            var sender = new RecordingSender();
            var service = new EventStreamingService(new EventDispatcher(sender, new EventModelFormatter()));
            // "#user_id" in Fields names a variable, and the test expects the value given to
            // SetVariable, "42", to appear under the key "user".
            var info = new EventInfo("FACEBOOK_ERROR", "social", "facebook") { Percent = 100000000, Fields = new Dictionary<string, string> { { "user", "#user_id" } } };
            service.Configure(new EventsConfig(new Dictionary<string, string>(), new Dictionary<string, EventInfo> { { "FACEBOOK_ERROR", info } },
                new Dictionary<string, Group>(), new Dictionary<string, Group>(), "http://127.0.0.1/events"));
            service.SetVariable("#user_id", "42");
            service.DispatchSize = 1;

            var e = new FacebookInternalErrorEvent("190", "session expired", "login", "me");
            // The custom key-value pairs are expected to be merged into the same data map as the
            // event's own fields.
            e.CustomFields = new[] { new KeyValuePair<string, string>("funnel_id", "f1") };
            service.SendEvent(e);

            var data = Assert.Single(sender.Sent).Data;
            Assert.Equal("FACEBOOK_ERROR", data["event_type"]);
            Assert.Equal("190", data["error_code"]);
            Assert.Equal("me", data["request"]);
            Assert.Equal("f1", data["funnel_id"]);
            Assert.Equal("42", data["user"]);
            // The configuration's Fields dictionary must not show up in the data as a key of its
            // own.
            Assert.False(data.ContainsKey("Fields"));
        }
    }
}
