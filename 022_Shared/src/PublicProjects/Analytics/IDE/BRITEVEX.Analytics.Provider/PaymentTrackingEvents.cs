/*
 * Builds payment tracking events for the provider buy dialog and the payment page. The user's
 * action is encoded as a string code passed to ES: "1" for completed, "0" for canceled, "2" for
 * store bonus collected. Every method defaults the filter type to BUSINESS_MONITORING.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming.Events;
using EventStreaming;

namespace BRITEVEX.Payments.API.Analytics
{
	public static class PaymentTrackingEvents
	{
		public static EventStreamEvent ProviderBuyDialogUserActionCompletedEvent(string filterEventType = "BUSINESS_MONITORING")
		{
			return ES.ProviderBuyDialogUserActionEvent(filterEventType, "1");
		}

		public static EventStreamEvent ProviderBuyDialogUserActionCanceledEvent(string filterEventType = "BUSINESS_MONITORING")
		{
			return ES.ProviderBuyDialogUserActionEvent(filterEventType, "0");
		}

		public static EventStreamEvent PaymentPageUserActionCompletedEvent(string imageUrl, string buyButtonUrl, string optionCost, string optionSkuId, string chosenOptionNumber, string optionQuantity, int isQuickBuyPayment = 1, string skuData = null, string filterEventType = "BUSINESS_MONITORING")
		{
			// Only the completed event carries the chosen option's cost, SKU, number, quantity and
			// SKU data. isQuickBuyPayment is sent as text, "1" by default.
			return ES.PaymentPageUserActionEvent(filterEventType, imageUrl, buyButtonUrl, "1", optionCost, optionSkuId, chosenOptionNumber, optionQuantity, isQuickBuyPayment.ToStringFast(), skuData);
		}

		public static EventStreamEvent PaymentPageUserActionCanceledEvent(string imageUrl, string buyButtonUrl, int isQuickBuyPayment = 1, string filterEventType = "BUSINESS_MONITORING")
		{
			// Cancellation fills every option field and the SKU data with empty strings, but it
			// still sends the URLs and the quick-buy flag.
			return ES.PaymentPageUserActionEvent(filterEventType, imageUrl, buyButtonUrl, "0", string.Empty, string.Empty, string.Empty, string.Empty, isQuickBuyPayment.ToStringFast(), string.Empty);
		}

		public static EventStreamEvent PaymentPageUserActionCollectStoreBonusEvent(string filterEventType = "BUSINESS_MONITORING")
		{
			// Sends no URLs and a fixed quick-buy flag of "1", whatever the purchase path was.
			return ES.PaymentPageUserActionEvent(filterEventType, string.Empty, string.Empty, "2", string.Empty, string.Empty, string.Empty, string.Empty, "1", string.Empty);
		}
	}
}
