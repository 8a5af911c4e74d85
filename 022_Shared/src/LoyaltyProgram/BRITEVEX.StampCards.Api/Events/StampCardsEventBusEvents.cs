/*
 * Const event names for initializing stamps on the facelift payment page and in the extra-benefits
 * box.
 */
namespace BRITEVEX.StampCards.Api.Events
{
    public class StampCardsEventBusEvents
    {
        public const string InitStampsPaymentPageFacelift = "InitStampsPaymentPageFacelift";

        public const string InitStampsExtraBenefitsBox = "InitStampsExtraBenefitsBox";
    }
}
