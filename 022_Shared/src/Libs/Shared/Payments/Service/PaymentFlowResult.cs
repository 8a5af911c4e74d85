/*
 * Bundles a payment flow's status with its transaction-creation result and the payment.
 */
namespace BRITEVEX.Shared.Payments.Service
{
	public class PaymentFlowResult
	{
		public PaymentFlowStatus Status;
        public CreateTransactionResult CreateTransactionResult;
		public IPayment Payment;
	}
}
