/*
 * Implements IPurchaseObserver with empty handlers, so every verification and transaction-status
 * callback, recovery or not, is accepted and ignored.
 */
namespace BRITEVEX.Shared.Payments.Service
{
	public class PurchaseObserverStub : IPurchaseObserver
	{
		public void OnVerifyTransactionResponse(bool recovery, VerificationData data)
		{
		}

	    public void OnGetTransactionStatusWaiting(bool recovery, VerificationData data)
	    {
	    }

	    public void OnGetTransactionStatusResponse(bool recovery, VerificationData data)
	    {
	    }
	}
}
