/*
 * Google Play billing response codes by value; Ok is an alias of OK, so both names compare equal.
 */
namespace InAppPurchases.GooglePlay
{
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
