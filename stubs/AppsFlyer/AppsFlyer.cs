// Stand-in for the AppsFlyer attribution SDK (Com.Appsflyer): it keeps the key and what the app reports; the install is organic
// (no attribution): a registered listener hears "Organic" conversion data when tracking is sent.
using System.Collections.Generic;
using Android.Content;

namespace Com.Appsflyer
{
    public interface IAppsFlyerConversionListener : Java.Interop.IJavaObject
    {
        void OnAppOpenAttribution(IDictionary<string, string> paramMap);
        void OnAttributionFailure(string paramString);
        void OnInstallConversionDataLoaded(IDictionary<string, string> paramMap);
        void OnInstallConversionFailure(string paramString);
    }

    public class AppsFlyerLib : BroadcastReceiver
    {
        private static IAppsFlyerConversionListener _listener;
        public static string AppsFlyerKey { get; private set; }
        public static bool CollectIMEI { get; private set; } = true;
        public static string InstallReferrer { get; private set; }
        public static int TrackingsSent { get; private set; }

        public static void SetAppsFlyerKey(string key) => AppsFlyerKey = key;
        public static void SetCollectIMEI(bool collect) => CollectIMEI = collect;
        public static void RegisterConversionListener(Context context, IAppsFlyerConversionListener listener) => _listener = listener;

        /// <summary>Reports the app launch; the first one answers the install's conversion data (organic, or the install referrer's).</summary>
        public static void SendTracking(Context context)
        {
            if (string.IsNullOrEmpty(AppsFlyerKey)) { _listener?.OnInstallConversionFailure("AppsFlyer dev key is missing"); return; }
            if (TrackingsSent++ > 0) return;
            var data = new Dictionary<string, string> { { "af_status", InstallReferrer == null ? "Organic" : "Non-organic" }, { "is_first_launch", "true" } };
            if (InstallReferrer != null) data["install_referrer"] = InstallReferrer;
            _listener?.OnInstallConversionDataLoaded(data);
        }

        /// <summary>The install referrer broadcast.</summary>
        public override void OnReceive(Context context, Intent intent) => InstallReferrer = intent.GetStringExtra("referrer") ?? InstallReferrer;
    }
}
