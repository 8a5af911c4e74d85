/*
 * Verifies a payment asynchronously and yields a reference-type status; a flag tells whether
 * verification runs during recovery.
 */
using System.Threading.Tasks;

namespace InAppPurchases
{
    public interface IPaymentVerifier<in TPayment, TPurchase, TStatus> 
        where TPayment : PaymentBase<TPurchase>
        where TPurchase : Purchase 
        where TStatus : class
    {
        Task<TStatus> Verify(TPayment payment, bool recoveryFlow);
    }
}
