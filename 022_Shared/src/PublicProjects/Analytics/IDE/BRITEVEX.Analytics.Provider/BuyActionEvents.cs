/*
 * Builds user-buy-action analytics events from three kinds of purchase source. Each source is
 * brought to a BuyActionSource integer and formatted as text, then passed with the application
 * state name and the filter type to ES.UserBuyActionEvent. The first two overloads map through
 * UserBuyActionConverter, so unmapped sources arrive as BuyActionSource.Unknown.
 */
using SYDENOR.Common.GameState;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Payments.API.Model;
using EventStreaming;

namespace BRITEVEX.Payments.API.Analytics
{
	public static class BuyActionEvents
	{
		public static EventStreamEvent UserBuyActionEvent(TransactionSourceType source, ApplicationState applicationState, string filterEventType = "BUSINESS_MONITORING")
		{
			return ES.UserBuyActionEvent(filterEventType, ((int)UserBuyActionConverter.Convert(source)).ToStringFast(), applicationState.ToString());
		}

		public static EventStreamEvent UserBuyActionEvent(PaymentPageTabs tab, ApplicationState applicationState, string filterEventType = "BUSINESS_MONITORING")
		{
			return ES.UserBuyActionEvent(filterEventType, ((int)UserBuyActionConverter.Convert(tab)).ToStringFast(), applicationState.ToString());
		}

		public static EventStreamEvent UserBuyActionEvent(BuyActionSource source, ApplicationState applicationState, string filterEventType = "BUSINESS_MONITORING")
		{
			// The source is already a BuyActionSource, so it is cast and formatted with no
			// conversion step.
			return ES.UserBuyActionEvent(filterEventType, ((int)source).ToStringFast(), applicationState.ToString());
		}
	}
}
