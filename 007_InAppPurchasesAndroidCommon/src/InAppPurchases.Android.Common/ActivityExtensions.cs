/*
 * Turns Android's callback-style StartIntentSenderForResult into an awaitable task. It subscribes
 * to the IActivity Resulted event before starting the intent sender, then completes the task with
 * the result code and data once a result with the same request code arrives.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace InAppPurchases.Android.Common
{
    public static class ActivityExtensions
    {
        public static Task<Tuple<Result, Intent>> StartIntentSenderForResultAsync(
            this IActivity activity,
            IntentSender intent,
            int requestCode,
            Intent fillInIntent,
            ActivityFlags flagsMask,
            ActivityFlags flagsValues,
            int extraFlags,
            Action onStartIntentSuccess = null)
        {
            var tcs = new TaskCompletionSource<Tuple<Result, Intent>>();
            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            Action<int, Result, Intent> handler = null;
            handler = new Action<int, Result, Intent>((resultRequestCode, resultCode, data) =>
            {
                // Results carrying other request codes are ignored, and the handler stays attached
                // for them.
                if (resultRequestCode == requestCode)
                {
                    activity.Resulted -= handler;
                    tcs.SetResult(Tuple.Create(resultCode, data));
                }
            });
            activity.Resulted += handler;
            activity.Activity.StartIntentSenderForResult(
                intent,
                requestCode,
                fillInIntent,
                flagsMask,
                flagsValues,
                extraFlags);
            // Runs only if the start call returned without throwing; the returned task is still
            // pending at this point.
            if (onStartIntentSuccess != null)
            {
                onStartIntentSuccess();
            }
            return tcs.Task;
        }
    }
}
