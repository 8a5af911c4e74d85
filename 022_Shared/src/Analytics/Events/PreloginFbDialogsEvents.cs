/*
 * Builds pre-login Facebook dialog events. Each public method goes through PreLoginFbDialogBase
 * with its own action tag.
 */
using EventStreaming;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class PreloginFbDialogsEvents
	{
		public static EventStreamEvent PreLoginFbDialogBase(FbDialogTypes type_id, string action)
		{
			// The dialog type is cast to int first, so its number is sent, not its name; a member
			// with value 2 is sent as "2".
			return ES.PreloginFbDialogEvent(((int)type_id).ToStringFast(), action);
		}

		public static EventStreamEvent PreLoginFbDialogImpressionSuccess(FbDialogTypes type_id)
		{
			return PreLoginFbDialogBase(type_id, "IMPRESSION_SUCCCES");
		}

		public static EventStreamEvent PreLoginFbDialogActionCancel(FbDialogTypes type_id)
		{
			return PreLoginFbDialogBase(type_id, "ACTION_CANCEL");
		}

		public static EventStreamEvent PreLoginFbDialogActionCompleted(FbDialogTypes type_id)
		{
			return PreLoginFbDialogBase(type_id, "ACTION_COMPLETED");
		}
	}
}
