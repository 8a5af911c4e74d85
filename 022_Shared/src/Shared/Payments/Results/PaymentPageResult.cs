/*
 * Immutable pair of a payment page's buy result and a flag that says whether the result was
 * handled.
 */
namespace BRITEVEX.Shared.Payments.Results
{
    public class PaymentPageResult
    {
        public readonly BuyResultBase BuyResult;
        public readonly bool IsHandled;

        public PaymentPageResult(BuyResultBase buyResult, bool isHandled)
        {
            BuyResult = buyResult;
            IsHandled = isHandled;
        }
    }
}
