namespace InAppPurchases.GooglePlay
{
    /// <summary>The user left Google Play's purchase screen without paying.</summary>
    public class PurchaseCanceledException : BillingException
    {
        public PurchaseCanceledException()
            : base("Purchase canceled by the user.")
        {
        }
    }
}
