/*
 * Builds in-app message analytics events. The round start and round end events carry only the
 * result name. The impression start, impression result and action result events flatten a
 * UserMessageModel into text fields. The message's enum fields are cast to int before
 * ToStringFast, so numbers rather than names are sent. The action data is turned into text by
 * ActionDataConverter.Convert.
 */
using EventStreaming;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class InAppEventsV2
	{
		public static EventStreamEvent InAppImpressionRoundStartEvent(InAppEventResult eventResult)
		{
			// The result goes as its enum name via ToString, unlike the message's enum fields,
			// which go as numbers.
			string impression_result = eventResult.ToString();
			return ES.InAppImpressionRoundStartEvent(impression_result);
		}

		public static EventStreamEvent InAppImpressionStartEvent(UserMessageModel message, InAppEventResult impressionResult)
		{
			// All three message events pass the same nine fields in the same order, so a change to
			// one should be mirrored in the others.
			return ES.InAppImpressionStartEvent(impressionResult.ToString(), message.Id.ToStringFast(), message.Url, ((int)message.Data.Type).ToStringFast(), ((int)message.ContentType).ToStringFast(), message.Priority.ToStringFast(), ((int)message.Data.Action).ToStringFast(), ActionDataConverter.Convert(message), message.EventType.ToStringFast());
		}

		public static EventStreamEvent InAppImpressionResultEvent(UserMessageModel message, InAppEventResult impressionResult)
		{
			return ES.InAppImpressionResultEvent(impressionResult.ToString(), message.Id.ToStringFast(), message.Url, ((int)message.Data.Type).ToStringFast(), ((int)message.ContentType).ToStringFast(), message.Priority.ToStringFast(), ((int)message.Data.Action).ToStringFast(), ActionDataConverter.Convert(message), message.EventType.ToStringFast());
		}

		public static EventStreamEvent InAppActionResultEvent(UserMessageModel message, InAppEventResult actionResult)
		{
			return ES.InAppActionResultEvent(actionResult.ToString(), message.Id.ToStringFast(), message.Url, ((int)message.Data.Type).ToStringFast(), ((int)message.ContentType).ToStringFast(), message.Priority.ToStringFast(), ((int)message.Data.Action).ToStringFast(), ActionDataConverter.Convert(message), message.EventType.ToStringFast());
		}

		public static EventStreamEvent InAppImpressionRoundEndEvent(InAppEventResult eventResult)
		{
			string impression_result = eventResult.ToString();
			return ES.InAppImpressionRoundEndEvent(impression_result);
		}
	}
}
