/*
 * Maps push notification impressions and user actions onto generic game feature dialog events.
 * Each event is sent with EventConstants.GameId, the fixed value "4" and the dialog type id.
 */
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class PushNotificationEvents
	{
		public static EventStreamEvent PushNotificationImpressionSuccess(string dialogTypeId)
		{
			// Success and user action events pass "n" as their last argument, while the fail event
			// passes an empty string in that position.
			return ES.GameFeatureDialogImpressionSuccessEvent(EventConstants.GameId, "4", dialogTypeId, "n");
		}

		public static EventStreamEvent PushNotificationImpressionFail(string dialogTypeId, string errorCode = "0")
		{
			return ES.GameFeatureDialogImpressionFailEvent(EventConstants.GameId, "4", dialogTypeId, string.Empty);
		}

		public static EventStreamEvent PushNotificationUserAction(string dialogTypeId, string actionId)
		{
			return ES.GameFeatureDialogUserActionEvent(EventConstants.GameId, "4", dialogTypeId, actionId, "n");
		}
	}
}
