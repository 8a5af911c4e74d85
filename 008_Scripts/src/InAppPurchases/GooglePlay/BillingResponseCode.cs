namespace InAppPurchases.GooglePlay
{
    /// <summary>Response codes of Google Play's In-app Billing API v3 (RESPONSE_CODE).</summary>
    public enum BillingResponseCode
    {
        OK = 0,
        Ok = OK,
        UserCanceled = 1,
        ServiceUnavailable = 2,
        BillingUnavailable = 3,
        ItemUnavailable = 4,
        DeveloperError = 5,
        Error = 6,
        ItemAlreadyOwned = 7,
        ItemNotOwned = 8,
    }
}
