/*
 * Payment page outcome events. The completed event passes "1" and forwards every option detail.
 * The canceled event passes "0", empty strings for cost, SKU, option number, quantity and skuData,
 * and the quick-buy flag, which defaults to 1.
 */
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.API.Model.Purchase;
namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
	public class PaymentPageUserActionCompletedEvent : PaymentPageUserActionEvent
	{ 
        public PaymentPageUserActionCompletedEvent(object imageUrl, object buyButtonUrl, object optionCost, object optionSkuId, object chosenOptionNumber, object optionQuantity, int isQuickBuyPayment = 1,object skuData = null)
            : base(imageUrl, buyButtonUrl, "1", optionCost, optionSkuId, chosenOptionNumber, optionQuantity, isQuickBuyPayment, skuData)
		{
		}
	}

	public class PaymentPageUserActionCanceledEvent : PaymentPageUserActionEvent
	{ 
        public PaymentPageUserActionCanceledEvent(object imageUrl, object buyButtonUrl, int isQuickBuyPayment = 1) 
            : base(imageUrl, buyButtonUrl,"0", "", "", "", "", isQuickBuyPayment, "")
		{
		}
	} 
 }
