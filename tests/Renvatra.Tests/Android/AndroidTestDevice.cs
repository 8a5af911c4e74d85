/*
 * Test helpers for Android-backed tests. Run pumps the main looper's queued work on the calling
 * thread until a task finishes or ten seconds pass. StoreActivity forwards activity results to an
 * event, QuietLogger drops payment and service-connection log calls, and RecordingObserver records
 * only whether a purchase completed or was canceled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using InAppPurchases;
using InAppPurchases.Android.Common;
using InAppPurchases.GooglePlay;

namespace Renvatra.Tests.Android
{
    /// <summary>Plays the part of Android's main thread for a test: runs the queued work until the task is done.</summary>
    internal static class AndroidTestDevice
    {
        public static T Run<T>(Task<T> task)
        {
            // Pumping stops at this deadline, and the GetResult call below then waits for the task
            // on this thread.
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!task.IsCompleted && DateTime.UtcNow < deadline)
            {
                // Runs the work queued on the main looper so continuations posted there can finish
                // the task, and the one-millisecond sleep keeps the loop from spinning hard.
                Looper.MainLooper.RunPending(true);
                Thread.Sleep(1);
            }
            // GetResult rethrows a failed task's own exception, not an AggregateException, so
            // tests see the real error type.
            return task.GetAwaiter().GetResult();
        }
    }

    internal class StoreActivity : Activity, IActivity
    {
        /// <summary>
        /// Starting with an empty handler lets OnActivityResult raise the event with no null check,
        /// even when nothing subscribed.
        /// </summary>
        public event Action<int, Result, Intent> Resulted = (c, r, d) => { };
        Activity IActivity.Activity => this;
        /// <summary>
        /// Passes each request code, result and data on to Resulted's subscribers.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) => Resulted(requestCode, resultCode, data);
    }

    internal class QuietLogger : IPaymentLogger, IServiceConnectionLogger
    {
        /// <summary>
        /// Every method here has an empty body, so messages, arguments and exceptions are all
        /// discarded.
        /// </summary>
        public void Debug(string message, Exception ex = null) { }
        public void Debug(string message, params object[] ps) { }
        public void Info(string message, Exception ex = null) { }
        public void Info(string message, params object[] ps) { }
        public void Warn(string message, Exception ex = null) { }
        public void Error(string message, Exception ex = null) { }
        public void Error(string message, params object[] ps) { }
    }

    internal class RecordingObserver : IGooglePlayPurchaseObserver
    {
        /// <summary>
        /// Set only by the purchase completed and canceled callbacks, and they stay set once true;
        /// all other callbacks do nothing.
        /// </summary>
        public bool Canceled, Completed;
        public void OnInitStarted() { }
        public void OnInitCompleted() { }
        public void OnInitFailed() { }
        public void OnGetPurchasesCompleted(string response, bool recovery) { }
        public void OnGetPurchasesFailed(string message, bool recovery) { }
        public void OnLaunchStoreViewCompleted(string response) { }
        public void OnLaunchStoreViewFailed(string message) { }
        public void OnPurchaseCompleted(string response) => Completed = true;
        public void OnPurchaseCanceled(string response) => Canceled = true;
        public void OnPurchaseFailed(string response, string message) { }
        public void OnPurchaseConsumed(bool recovery) { }
        public void OnPurchaseConsumeFailed(string message, bool recovery) { }
    }
}
