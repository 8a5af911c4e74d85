/*
 * Payment flow outcome holding its status, the create-transaction result and the payment object.
 */
using InAppPurchases;

namespace BRITEVEX.Payments.API.Model.Result
{
    public class PaymentFlowResult
    {
        public PaymentFlowStatus Status;
        public CreateTransactionResult CreateTransactionResult;
        public IPayment<PaymentExtra> Payment;
    }
}
