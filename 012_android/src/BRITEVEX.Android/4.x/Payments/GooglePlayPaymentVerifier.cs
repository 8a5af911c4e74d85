/*
 * Verifies a Google Play payment by passing it and the recovery flag straight to the payment API's
 * UpdateTransaction. The task is returned without being awaited, so any failure shows up wherever
 * the caller awaits it.
 */
using System.Threading.Tasks;
using InAppPurchases;
using InAppPurchases.GooglePlay;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Android.Payments
{
	public class GooglePlayPaymentVerifier : IPaymentVerifier<Payment<GooglePlayPurchase>, GooglePlayPurchase, TransactionStatusResponse>
	{
		private readonly IPaymentApi<TransactionStatusResponse> _paymentApi;

		public GooglePlayPaymentVerifier(IPaymentApi<TransactionStatusResponse> paymentApi)
		{
			_paymentApi = paymentApi;
		}

		public Task<TransactionStatusResponse> Verify(Payment<GooglePlayPurchase> payment, bool recoveryFlow)
		{
			return _paymentApi.UpdateTransaction(payment, recoveryFlow);
		}
	}
}
