/*
 * Builds promotion dialog impression, share and action events. Each id is turned into text with
 * ToStringFast and handed to the matching ES factory, and the action event carries both the dialog
 * type id and the action id.
 */
using EventStreaming;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class PromotionDialogEvents
	{
		public static EventStreamEvent PromotionDialogImpressionEvent(int promotionDialogTypeId)
		{
			return ES.PromotionDialogImpressionEvent(promotionDialogTypeId.ToStringFast());
		}

		public static EventStreamEvent PromotionDialogShareEvent(int promotionDialogTypeId)
		{
			return ES.PromotionDialogShareEvent(promotionDialogTypeId.ToStringFast());
		}

		public static EventStreamEvent PromotionDialogActionEvent(int promotionDialogTypeId, int promotionDialogActionId)
		{
			return ES.PromotionDialogActionEvent(promotionDialogTypeId.ToStringFast(), promotionDialogActionId.ToStringFast());
		}
	}
}
