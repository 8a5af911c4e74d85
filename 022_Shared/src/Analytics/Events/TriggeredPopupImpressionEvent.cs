/*
 * Builds success and fail impression events for triggered popups. The invite friends methods send
 * "0" and the send gifts methods send "1", which are the same first values the action events use.
 */
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class TriggeredPopupImpressionEvent
	{
		public static EventStreamEvent TriggeredPopupInviteFriendsImpressionSuccessEvent()
		{
			return ES.TriggeredPopupImpressionSuccessEvent("0");
		}

		public static EventStreamEvent TriggeredPopupSendGiftsImpressionSuccessEvent()
		{
			return ES.TriggeredPopupImpressionSuccessEvent("1");
		}

		public static EventStreamEvent TriggeredPopupInviteFriendsImpressionFailEvent()
		{
			return ES.TriggeredPopupImpressionFailEvent("0");
		}

		public static EventStreamEvent TriggeredPopupSendGiftsImpressionFailEvent()
		{
			return ES.TriggeredPopupImpressionFailEvent("1");
		}
	}
}
