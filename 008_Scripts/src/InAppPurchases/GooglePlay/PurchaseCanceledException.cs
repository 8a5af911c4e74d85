/*
 * Signals a user-canceled purchase as a BillingException with a fixed message.
 */
namespace InAppPurchases.GooglePlay
{
    public class PurchaseCanceledException : BillingException
    {
        public PurchaseCanceledException()
            : base("Purchase canceled by the user.")
        {
        }
    }
}
