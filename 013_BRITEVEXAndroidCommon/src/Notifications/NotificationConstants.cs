/*
 * Derives notification-related names from the running package: the launch activity's class name
 * and the push-received intent action.
 */
using System;
using Android.Content;

namespace BRITEVEX.Android.Common.Notifications
{
    public static class NotificationConstants
    {
        public const string IntentPushMessage = "@PACKAGE_NAME@.intent.PUSH_RECEIVED";

        public static string GetNotificationIntentClass(Context context)
        {
            var packageManager = context.PackageManager;
            var intentToRun = packageManager.GetLaunchIntentForPackage(context.PackageName);
            // GetLaunchIntentForPackage returns null for a package with no launcher activity, in
            // which case this line throws a NullReferenceException.
            string className = intentToRun.Component.ClassName;
            return className;
        }

        public static string GetIntentPushMessage(Context context)
        {
            // For example, package "com.example.game" gives
            // "com.example.game.intent.PUSH_RECEIVED".
            return IntentPushMessage.Replace("@PACKAGE_NAME@", context.PackageName);
        }
    }
}
