/*
 * Wraps the monetization dialog impression and user-action events. The cost is turned into text
 * with double.ToString, which follows the current culture, while the image URL, SKU id and
 * optional dialog name pass through unchanged.
 */
using BRITEVEX.Analytics.EventStreaming.Events;
using EventStreaming;

namespace BRITEVEX.Payments.API.Analytics
{
	public static class MonetizationDialogImpressionEvents
	{
		public static EventStreamEvent MonetizationDialogImpressionSuccessEvent(string imageUrl, string skuId, double cost, string dialogName = null)
		{
			return ES.MonetizationDialogImpressionSuccessEvent(imageUrl, skuId, cost.ToString(), dialogName);
		}

		public static EventStreamEvent MonetizationDialogImpressionFailEvent(string imageUrl, string skuId, double cost, string dialogName = null)
		{
			return ES.MonetizationDialogImpressionFailEvent(imageUrl, skuId, cost.ToString(), dialogName);
		}

		public static EventStreamEvent MonetizationDialogUserActionCompletedEvent(string imageUrl, string skuId, double cost, string dialogName = null)
		{
			// Completed and cancelled share one ES call and differ only in the last argument: "1"
			// for completed, "0" for cancelled.
			return ES.MonetizationDialogUserActionEvent(imageUrl, skuId, cost.ToString(), dialogName, "1");
		}

		public static EventStreamEvent MonetizationDialogUserActionCancelledEvent(string imageUrl, string skuId, double cost, string dialogName = null)
		{
			return ES.MonetizationDialogUserActionEvent(imageUrl, skuId, cost.ToString(), dialogName, "0");
		}
	}
}
