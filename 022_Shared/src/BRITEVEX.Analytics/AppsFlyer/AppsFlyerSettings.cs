/*
 * Holds the AppsFlyer key and the customer user id as read-only strings fixed at construction.
 */
namespace BRITEVEX.Analytics.AppsFlyer
{
    public class AppsFlyerSettings
    {
        public readonly string AppsFlyerKey;
        public readonly string CustomerUserId;

        public AppsFlyerSettings(string appsFlyerKey, string customerUserId)
        {
            AppsFlyerKey = appsFlyerKey;
            CustomerUserId = customerUserId;
        }
    }
}
