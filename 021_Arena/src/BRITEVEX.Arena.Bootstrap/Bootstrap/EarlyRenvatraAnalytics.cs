/*
 * Builds a separate event streaming pipeline for application loading analytics and wires it to a
 * loading-time sender that carries a loading funnel. The service is configured from
 * EarlyRenvatraAnalyticsConfig only when it has no config yet, and the client type is then stored
 * as a stream variable. Dispose releases only the loading-time sender.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using SYDENOR.Common.Model;
    using Analytics;
    using Analytics.EventStreaming;
    using Shared.Analytics;
    using global::EventStreaming;
    using System.Net.Http;
    using System;
    using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;

    public class EarlyRenvatraAnalytics : IDisposable
    {
        public readonly GuidFunnel LoadingFunnel;
        public readonly LoadingTimeEventSender LoadingTimeEventSender;

        public EarlyRenvatraAnalytics(ClientType clientType)
        {
            var eventStreaming = new EventStreamingService(new EventDispatcher(new EventSender(new EventSenderSettings(EarlyRenvatraAnalyticsConfig.ServiceUrl, 10, "gzip", "json"), () => new HttpClient())));
            if (eventStreaming.Config == null)
            {
                // Replaces the fields of the shared static event entry, so every construction that
                // configures the service writes to the same dictionary.
                EarlyRenvatraAnalyticsConfig.Events[EarlyRenvatraAnalyticsConfig.EventType].Fields =
                    new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "event_type", EarlyRenvatraAnalyticsConfig.EventType }
                    };

                eventStreaming.Configure(new EventsConfig(EarlyRenvatraAnalyticsConfig.BaseInfo, EarlyRenvatraAnalyticsConfig.Events, new System.Collections.Generic.Dictionary<string, Group>(), EarlyRenvatraAnalyticsConfig.SubGroups, EarlyRenvatraAnalyticsConfig.ServiceUrl), EarlyRenvatraAnalyticsConfig.DispatchSize, TimeSpan.FromSeconds(EarlyRenvatraAnalyticsConfig.TimeoutSeconds));
                // Stores the enum's integer value as text; for example, a client type with value 2
                // becomes "2".
                eventStreaming.SetVariable("#client_type", ((int) clientType).ToString());
            }

            var funnelContext = new FunnelContext();
            // Registered in the funnel context under "loading", which is the context handed to the
            // analytics object below.
            LoadingFunnel = new GuidFunnel("funnel_id");
            funnelContext.Register("loading", LoadingFunnel);
            LoadingTimeEventSender = new LoadingTimeEventSender();
            LoadingTimeEventSender.SetRenvatraAnalytics(new RenvatraAnalytics(eventStreaming, funnelContext, new TimerContext()));
        }

        public void Dispose()
        {
            LoadingTimeEventSender.Dispose();
        }
    }
}
