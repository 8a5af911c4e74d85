/*
 * Sends event-streaming events, logging each event's type at Info level. It also creates event
 * builders that share the injected funnel and timer contexts.
 */
using System;
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using XLog;

namespace BRITEVEX.Analytics
{
	public class RenvatraAnalytics : IRenvatraAnalytics
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("RenvatraAnalytics");

		private readonly IEventStreaming _eventStreaming;
		private readonly FunnelContext _funnelContext;
		private readonly TimerContext _timerContext;

		public RenvatraAnalytics(IEventStreaming eventStreaming, FunnelContext funnelContext, TimerContext timerContext)
		{
			_eventStreaming = eventStreaming;
			_funnelContext = funnelContext;
			_timerContext = timerContext;
		}

		public void LogEvent(EventStreamEvent @event)
		{
			_eventStreaming.SendEvent(@event);
			Log.Info($"Send ES event: {@event.event_type}");
		}

		public void TrackStartIntroVideo()
		{
			// The payload is DateTime.UtcNow.Ticks written as decimal text; the same applies to
			// the close event below.
			var gcVideoState = ES.StartIntroVideoEvent(DateTime.UtcNow.Ticks.ToString());
			LogEvent(gcVideoState);
		}

		public void TrackCloseIntroVideo()
		{
			var gcVideoState = ES.CloseIntroVideoEvent(DateTime.UtcNow.Ticks.ToString());
			LogEvent(gcVideoState);
		}

		public void LogEventForce(EventStreamEvent @event)
		{
			// Identical to LogEvent, except that true is passed as SendEvent's second argument.
			_eventStreaming.SendEvent(@event, true);
			Log.Info($"Send ES event: {@event.event_type}");
		}

		public EventStreamEventBuilder CreateEventBuilder(EventStreamEvent e)
		{
			// The builder receives both contexts, the event and this instance.
			return new EventStreamEventBuilder(_funnelContext, _timerContext, e, this);
		}
	}
}
