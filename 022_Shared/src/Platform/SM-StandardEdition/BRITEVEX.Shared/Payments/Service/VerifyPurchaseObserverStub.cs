/*
 * Provides a verify-purchase observer whose three callbacks all do nothing. It fits any purchase
 * and extra types that meet the interface's constraints, so it can serve where no reaction to
 * verification progress is wanted.
 */
using InAppPurchases;
using BRITEVEX.Shared.Payments.Model;

namespace BRITEVEX.Shared.Payments.Service
{
    public class VerifyPurchaseObserverStub<TPurchase,TExtra> : IVerifyPurchaseObserver<TPurchase,TExtra> where TPurchase : Purchase where TExtra : class, new()
    {
        public void OnUpdateTransactionCompleted(Payment<TPurchase, TExtra> payment, VerifyPurchaseInfo verifyPurchaseInfo)
        {
            
        }

        public void OnGetTransactionStatusInProcess(Payment<TPurchase, TExtra> payment, VerifyPurchaseInfo verifyPurchaseInfo)
        {
        }

        public void OnGetTransactionStatusCompleted(Payment<TPurchase, TExtra> payment, VerifyPurchaseInfo verifyPurchaseInfo)
        {
        }
    }
}
