/*
 * Forwards each loading time period reported by the static LoadingTimeTracker as an
 * application-loading-step event in the "loading" funnel, logged through LogEventForce.
 */
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Bootstrap;

namespace BRITEVEX.Shared.Analytics
{
    public class LoadingTimeEventSender : System.IDisposable
    {
        public LoadingTimeEventSender()
        {
            // Subscribing to a static event keeps this instance referenced until Dispose
            // unsubscribes it.
            LoadingTimeTracker.OnTimePeriod += OnTimePeriod;
        }

        public void SetRenvatraAnalytics(IRenvatraAnalytics renvatraAnalytics)
        {
            _renvatraAnalytics = renvatraAnalytics;
        }

        private void OnTimePeriod(TimePeriod timePeriod, string action)
        {
            // Periods reported before SetRenvatraAnalytics is called are dropped, not queued.
            // Start timestamp and duration are sent as their default string forms.
            _renvatraAnalytics?.LogEventForce(
                _renvatraAnalytics.CreateEventBuilder(global::BRITEVEX.Analytics.EventStreaming.Events.ES.ApplicationLoadingStepEvent(action
                                                                                                   , timePeriod.StartTimeStamp.ToString()
                                                                                                   , timePeriod.DurationMs.ToString()))
                .ApplyFunnel("loading")
                .Build());
        }

        public void Dispose()
        {
            LoadingTimeTracker.OnTimePeriod -= OnTimePeriod;
        }

        private IRenvatraAnalytics _renvatraAnalytics;
    }
}
