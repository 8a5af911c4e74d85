/*
 * Runs the app until the lobby loads, then takes its event streaming from the container. It sends
 * one full batch of test events and waits until the test host's server has recorded all of them.
 */
using System.Linq;
using Autofac;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using EventStreaming;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.EventStreaming
{
    // The app's event streaming as the container makes it: configured from the package's EventStream/config.json, sending to the stage's service_url.
    [Collection("Android device")]
    public class EventStreamingToServerTests : AppShell
    {
        [Fact]
        public void Events_go_to_the_server_once_the_dispatch_size_is_reached()
        {
            var events = RunUntilTheLobbyLoads(BuildContainer(), out _).Resolve<IEventStreaming>();
            Assert.True(RunUntil(() => events.DispatchSize > 0), "the event streaming was not configured");
            // Counts only this test's events, by their type and the test/ prefix of their url.
            int Sent() => _host.Server.EventRecords.Count(r => r["event_type"] == "ASSETS_MAP_DOWNLOADED" && r["url"].StartsWith("test/"));

            for (int i = 0; i < events.DispatchSize; i++)
                events.SendEvent(new AssetsMapDownloadedEvent("test/" + i));

            Assert.True(RunUntil(() => Sent() == events.DispatchSize), "the batch did not reach the server");
        }
    }
}
