/*
 * Eight triggered popup events for two popup kinds, each passing two fixed string codes to its
 * base. The first code is "0" for invite friends and "1" for send gifts. The second code is "0"
 * for cancel and impression fail, "1" for invite-friends completion or impression success, and "2"
 * for the matching send-gifts events.
 */
using BRITEVEX.Shared.Analytics.EventStreaming.Service;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
	public class TriggeredPopupActionInviteFriendsCancelEvent : TriggeredPopupActionCancelEvent{
		public TriggeredPopupActionInviteFriendsCancelEvent():
			base("0", "0") {
		}
	}

	public class TriggeredPopupActionSendGiftsCancelEvent : TriggeredPopupActionCancelEvent{
		public TriggeredPopupActionSendGiftsCancelEvent():
			base("1", "0"){
		}
	}

	public class TriggeredPopupActionInviteFriendsCompletedEvent : TriggeredPopupActionCompletedEvent{
		public TriggeredPopupActionInviteFriendsCompletedEvent():
			base("0", "1") {
		}
	}

	/// <summary>
	/// For each popup kind, the completed event and the impression success event pass the same
	/// pair, so only their base classes tell them apart.
	/// </summary>
	public class TriggeredPopupActionSendGiftsCompletedEvent : TriggeredPopupActionCompletedEvent{
		public TriggeredPopupActionSendGiftsCompletedEvent():
			base("1", "2"){
		}
	}

	public class TriggeredPopupInviteFriendsImpressionSuccessEvent : TriggeredPopupImpressionSuccessEvent{
		public TriggeredPopupInviteFriendsImpressionSuccessEvent():
			base("0", "1") {
		}
	}

	public class TriggeredPopupSendGiftsImpressionSuccessEvent : TriggeredPopupImpressionSuccessEvent{
		public TriggeredPopupSendGiftsImpressionSuccessEvent():
			base("1", "2"){
		}
	}

	public class TriggeredPopupInviteFriendsImpressionFailEvent : TriggeredPopupImpressionFailEvent{
		public TriggeredPopupInviteFriendsImpressionFailEvent():
			base("0", "0") {
		}
	}

	public class TriggeredPopupSendGiftsImpressionFailEvent : TriggeredPopupImpressionFailEvent{
		public TriggeredPopupSendGiftsImpressionFailEvent():
			base("1", "0"){
		}
	}
}
