/*
 * Lifecycle states of a service connection, including distinct failure causes.
 */
namespace InAppPurchases.Android.Common
{
    public enum ServiceBindState
    {
        NotBound = 0,
        NotAvailable = 1,
        BindFailed = 2,
        BindFailedWithException = 3,
        Bound = 4,
        Disposed = 5,
    }
}
