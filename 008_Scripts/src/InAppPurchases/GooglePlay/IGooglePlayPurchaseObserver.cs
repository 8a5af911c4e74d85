/*
 * Callbacks for each stage of a Google Play purchase flow: initialization, purchase queries, store
 * view, purchase and consumption, each with a completed and a failed form. A recovery flag marks
 * the query and consume callbacks.
 */
namespace InAppPurchases.GooglePlay
{
    public interface IGooglePlayPurchaseObserver
    {
        void OnInitStarted();
        void OnInitCompleted();
        void OnInitFailed();
        void OnGetPurchasesCompleted(string response, bool recovery);
        void OnGetPurchasesFailed(string message, bool recovery);
        void OnLaunchStoreViewCompleted(string response);
        void OnLaunchStoreViewFailed(string message);
        void OnPurchaseCompleted(string response);
        void OnPurchaseCanceled(string response);
        void OnPurchaseFailed(string response, string message);
        void OnPurchaseConsumed(bool recovery);
        void OnPurchaseConsumeFailed(string message, bool recovery);
    }
}
