/*
 * Builds cancel and completed events for triggered popups. The invite friends methods pass "0"
 * first and the send gifts methods pass "1". Cancel always passes "0" second, while completed
 * passes "1" for invite friends and "2" for send gifts.
 */
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class TriggeredPopupActionEvent
	{
		public static EventStreamEvent TriggeredPopupActionInviteFriendsCancelEvent()
		{
			return ES.TriggeredPopupActionCancelEvent("0", "0");
		}

		public static EventStreamEvent TriggeredPopupActionSendGiftsCancelEvent()
		{
			return ES.TriggeredPopupActionCancelEvent("1", "0");
		}

		public static EventStreamEvent TriggeredPopupActionInviteFriendsCompletedEvent()
		{
			return ES.TriggeredPopupActionCompletedEvent("0", "1");
		}

		public static EventStreamEvent TriggeredPopupActionSendGiftsCompletedEvent()
		{
			return ES.TriggeredPopupActionCompletedEvent("1", "2");
		}
	}
}
