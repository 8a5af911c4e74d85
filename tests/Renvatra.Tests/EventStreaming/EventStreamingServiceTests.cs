/*
 * Tests the event streaming service with a sender that records every batch. Events go out once
 * DispatchSize of them are waiting, carrying the config's base info, their own fields and config
 * fields filled from variables. Events sent before Configure are held and sent after it. Group
 * entries add fields. The seed compared with a percent decides whether an event is kept.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EventStreaming;
using Xunit;

namespace Renvatra.Tests.EventStreaming
{
    public class EventStreamingServiceTests
    {
        private class SpinEvent : ESEventBase
        {
            /// <summary>
            /// The public field reaches the sent data under its own name, machine_id.
            /// </summary>
            public string machine_id;

            public SpinEvent(string machineId) : base("spin")
            {
                machine_id = machineId;
            }
        }

        private class RecordingSender : IEventSender
        {
            public readonly List<EventModel> Sent = new List<EventModel>();

            public Task SendEvents(IEnumerable<EventModel> events)
            {
                lock (Sent)
                    Sent.AddRange(events);
                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Builds a config with one spin event in group game and subgroup reels. The user field
        /// takes the value of the #user_id variable, and source is a literal. platform is base
        /// info.
        /// </summary>
        private static EventsConfig Config(int percent)
        {
            var spin = new EventInfo("spin", "game", "reels")
            {
                Percent = percent,
                Fields = new Dictionary<string, string> { { "user", "#user_id" }, { "source", "client" } }
            };
            return new EventsConfig(
                new Dictionary<string, string> { { "platform", "android" } },
                new Dictionary<string, EventInfo> { { "spin", spin } },
                new Dictionary<string, Group>(),
                new Dictionary<string, Group>(),
                "http://127.0.0.1/events");
        }

        [Fact]
        public void An_event_reaches_the_sender_with_the_variables_when_its_batch_is_dispatched()
        {
            var sender = new RecordingSender();
            var service = new EventStreamingService(new EventDispatcher(sender, new EventModelFormatter()));
            service.Configure(Config(100000000));
            service.SetVariable("#user_id", "42");
            service.DispatchSize = 2;

            service.SendEvent(new SpinEvent("m7"));
            // With DispatchSize 2, the first event is held; the second fills the batch, and both
            // go out in the order sent.
            Assert.Empty(sender.Sent);
            service.SendEvent(new SpinEvent("m8"));

            Assert.Equal(2, sender.Sent.Count);
            var first = sender.Sent[0].Data;
            Assert.Equal("42", first["user"]);
            Assert.Equal("client", first["source"]);
            Assert.Equal("android", first["platform"]);
            // event_type comes from the name given to the base constructor.
            Assert.Equal("spin", first["event_type"]);
            Assert.Equal("m7", first["machine_id"]);
            Assert.Equal("m8", sender.Sent[1].Data["machine_id"]);
        }

        [Fact]
        public void Events_sent_before_the_config_are_collected_and_go_out_with_the_next_one()
        {
            var sender = new RecordingSender();
            var service = new EventStreamingService(new EventDispatcher(sender, new EventModelFormatter()));
            service.DispatchSize = 1;

            // There is no config yet, so the event is held, neither sent nor dropped, even though
            // DispatchSize is 1.
            service.SendEvent(new SpinEvent("early"));
            Assert.Empty(sender.Sent);

            service.Configure(Config(100000000));
            service.SendEvent(new SpinEvent("late"));

            Assert.Equal(new[] { "early", "late" }, sender.Sent.Select(m => m.Data["machine_id"]));
        }

        [Fact]
        public void An_event_takes_the_percent_and_the_fields_of_its_group_in_the_config()
        {
            // The first group entry gives group game percent 50 and an area field, and the second
            // gives subgroup reels percent 100. The spin event belongs to both.
            var config = new EventStreamingConfigParser().Parse(@"{ ""base_url"": ""http://127.0.0.1/events"", ""base_percent"": 100, ""base_info"": {},
                ""events"": [
                    { ""entry_type"": ""group"", ""event_group"": ""game"", ""percent"": ""50"", ""area"": ""lobby"" },
                    { ""entry_type"": ""group"", ""event_sub_group"": ""reels"", ""percent"": ""100"" },
                    { ""event_type"": ""spin"", ""event_group"": ""game"", ""event_sub_group"": ""reels"", ""percent"": ""100"" } ] }");
            var sender = new RecordingSender();
            var service = new EventStreamingService(new EventDispatcher(sender, new EventModelFormatter()));
            service.Configure(config);
            // The test expects this seed to keep the event under these percents, and the group's
            // area field to reach the sent data.
            service.Seed = 40000000;
            service.DispatchSize = 1;

            service.SendEvent(new SpinEvent("m7"));

            Assert.Equal("lobby", Assert.Single(sender.Sent).Data["area"]);
        }

        [Fact]
        public void An_event_outside_the_sampled_percent_is_dropped()
        {
            var sender = new RecordingSender();
            var service = new EventStreamingService(new EventDispatcher(sender, new EventModelFormatter()));
            service.Configure(Config(10));
            // The test expects seed 11 against the config's percent 10 to drop the event.
            service.Seed = 11;
            service.DispatchSize = 1;

            service.SendEvent(new SpinEvent("m7"));

            Assert.Empty(sender.Sent);
        }

        [Fact]
        public void An_event_with_its_own_percent_leaves_the_sampling_of_later_events_of_its_type_alone()
        {
            var sender = new RecordingSender();
            var service = new EventStreamingService(new EventDispatcher(sender, new EventModelFormatter()));
            service.Configure(Config(10));
            service.Seed = 11;
            service.DispatchSize = 1;

            // A percent set on the event itself keeps it under the same seed. The next spin,
            // without one, is dropped under the config's percent, so the override applies only to
            // its own event.
            service.SendEvent(new SpinEvent("always") { Percent = 100000000 });
            service.SendEvent(new SpinEvent("m7"));

            Assert.Equal(new[] { "always" }, sender.Sent.Select(m => m.Data["machine_id"]));
        }
    }
}
