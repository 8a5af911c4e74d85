/*
 * Callbacks for stages of purchase verification; each one receives the payment and its
 * verification info.
 */
using InAppPurchases;
using BRITEVEX.Shared.Payments.Model;

namespace BRITEVEX.Shared.Payments.Service
{
    /// <summary>
    /// TPurchase must derive from Purchase, and TExtra must be a class with a parameterless
    /// constructor. The info argument is the concrete VerifyPurchaseInfo type, not
    /// IVerifyPurchaseInfo.
    /// </summary>
    public interface IVerifyPurchaseObserver<TPurchase, TExtra> 
        where TExtra : class, new() 
        where TPurchase : Purchase
    {
        void OnUpdateTransactionCompleted(Payment<TPurchase, TExtra> payment, VerifyPurchaseInfo verifyPurchaseInfo);
        void OnGetTransactionStatusInProcess(Payment<TPurchase, TExtra> payment, VerifyPurchaseInfo verifyPurchaseInfo);
        void OnGetTransactionStatusCompleted(Payment<TPurchase, TExtra> payment, VerifyPurchaseInfo verifyPurchaseInfo);
    }
}
