/*
 * Returns the event built by ES.AbnormalImageSizeEvent from the height, width and URL strings,
 * passed through unchanged.
 */
using EventStreaming;
using SYDENOR.Common.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics
{
	public class EventStreamAbnormalImageSizeEventProvider : IEventStreamAbnormalImageSizeEventProvider
	{
		public EventStreamEvent CreateAbnormalImageSizeEvent(string height, string width, string url)
		{
			return ES.AbnormalImageSizeEvent(height, width, url);
		}
	}
}
