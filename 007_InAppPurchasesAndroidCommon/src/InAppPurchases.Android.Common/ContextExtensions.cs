/*
 * Binds an Android service named by action and package. It first asks the package manager whether
 * any service answers the intent, and reports failure as a ServiceBindException whose state tells
 * NotAvailable apart from BindFailed.
 */
using System;
using Android.Content;
using Android.Content.PM;

namespace InAppPurchases.Android.Common
{
    public static class ContextExtensions
    {
        public static void BindService<TService>(
            this Context context,
            string intentAction,
            string intentPackage,
            Bind flags,
            ServiceConnection<TService> serviceConnection) where TService : class, IDisposable
        {
            var intent = new Intent(intentAction);
            intent.SetPackage(intentPackage);
            // An empty result means no installed service matches, so binding is not attempted.
            var resolved = context.PackageManager.QueryIntentServices(intent, 0);
            if (resolved.Count == 0)
            {
                throw new ServiceBindException(
                    ServiceBindState.NotAvailable, 
                    string.Format(
                        "No services match intent with action = {0} and package = {1}.", 
                        intentAction, 
                        intentPackage));
            }
            // A false return means the system refused the bind. On success, the connection's
            // OnServiceConnected callback arrives later, not during this call.
            var bound = context.BindService(intent, serviceConnection, flags);
            if (!bound)
            {
                throw new ServiceBindException(
                    ServiceBindState.BindFailed,
                    string.Format(
                        "Failed to bind services for intent with action = {0} and package = {1}.",
                        intentAction,
                        intentPackage));
            }
        }
    }
}
