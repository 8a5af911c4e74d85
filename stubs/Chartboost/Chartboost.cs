// Stand-in for the Chartboost ads SDK (Com.Chartboost.Sdk): it follows the activity's lifecycle and shows no ads.
using Android.App;

namespace Com.Chartboost.Sdk
{
    public static class Chartboost
    {
        public static string AppId { get; private set; }
        public static Activity HostActivity { get; private set; }
        public static bool Started => AppId != null;

        public static void StartWithAppId(Activity activity, string appId, string appSignature)
        {
            if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(appSignature)) throw new Java.Lang.IllegalStateException("Chartboost needs an app id and signature");
            AppId = appId;
            HostActivity = activity;
        }

        public static void OnCreate(Activity activity) => Require(activity);
        public static void OnStart(Activity activity) => Require(activity);
        public static void OnResume(Activity activity) => Require(activity);
        public static void OnPause(Activity activity) => Require(activity);
        public static void OnStop(Activity activity) => Require(activity);
        public static void OnDestroy(Activity activity) { Require(activity); HostActivity = null; }

        private static void Require(Activity activity)
        {
            if (!Started) throw new Java.Lang.IllegalStateException("Chartboost.startWithAppId was not called");
        }
    }
}

namespace Com.Chartboost.Sdk.Libraries
{
    public static class CBUtility
    {
        /// <summary>Whether the caller runs on the main (looper) thread: the one that first touched the SDK.</summary>
        public static bool B()
        {
            if (_mainThread == 0) _mainThread = System.Environment.CurrentManagedThreadId;
            return _mainThread == System.Environment.CurrentManagedThreadId;
        }

        private static int _mainThread;
    }
}
