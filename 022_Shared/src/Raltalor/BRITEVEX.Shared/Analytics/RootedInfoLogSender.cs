/*
 * Sends one rooted-info event in the "loading" funnel.
 */
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics
{
	public class RootedInfoLogSender : IRootedInfoLogSender
	{
		public RootedInfoLogSender(BRITEVEX.Analytics.RenvatraAnalytics analytics)
		{
			Analytics = analytics;
		}

		public virtual void Send()
		{
			// This is constant false, so the base class always reports "False". Subclasses
			// override Send to report anything else.
			const bool rootStatus = false;
			Analytics.LogEvent(Analytics.CreateEventBuilder(ES.RootedInfoEvent(rootStatus.ToString()))
				.ApplyFunnel("loading")
				.Build());
		}

		protected readonly BRITEVEX.Analytics.RenvatraAnalytics Analytics;
	}
}
