/*
 * Immutable payload carrying the payment-page presenter, typed as IPaymentPageStampCards, and the
 * view-context id, both set in the constructor.
 */
namespace BRITEVEX.StampCards.Api.Events
{
    public class PaymentPageFaceliftStampCardProgressEventData
    {
        public readonly IPaymentPageStampCards PaymentPagePopupPresenter;
        public readonly string ViewContextId;

        public PaymentPageFaceliftStampCardProgressEventData(
            IPaymentPageStampCards paymentPagePopupPresenter, string viewContextId)
        {
            PaymentPagePopupPresenter = paymentPagePopupPresenter;
            ViewContextId = viewContextId;
        }
    }
}
