// Stand-in for Google Play services (Xamarin.GooglePlayServices): the device has Play services; the advertising id is a fixed
// per-device id; GCM hands over the messages it is given; Analytics trackers keep the hits they are sent (nothing leaves the device).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;
    }

    public static class GooglePlayServicesUtil
    {
        /// <summary>What the device answers; a test may set another ConnectionResult.</summary>
        public static int DeviceStatus { get; set; } = ConnectionResult.Success;
        /// <summary>
        /// Answers whatever DeviceStatus holds without looking at the device, while Play services
        /// checks the installed services package and its version.
        /// </summary>
        public static int IsGooglePlayServicesAvailable(Context context) => DeviceStatus;
        public static bool IsUserRecoverableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing || errorCode == ConnectionResult.ServiceVersionUpdateRequired || errorCode == ConnectionResult.ServiceDisabled;
        public static string GetErrorString(int errorCode) => errorCode switch { 0 => "SUCCESS", 1 => "SERVICE_MISSING", 2 => "SERVICE_VERSION_UPDATE_REQUIRED", 3 => "SERVICE_DISABLED", _ => "UNKNOWN_ERROR_CODE" };
        /// <summary>
        /// The requestCode is ignored and the dialog only shows the error name, while the library's
        /// dialog offers the user a way to install, update or enable Play services.
        /// </summary>
        public static Dialog GetErrorDialog(int errorCode, Activity activity, int requestCode) =>
            new AlertDialog.Builder(activity).SetTitle("Google Play services").SetMessage(GetErrorString(errorCode)).Create();
    }

    public class GooglePlayServicesNotAvailableException : Java.Lang.Exception
    {
        public GooglePlayServicesNotAvailableException(int errorCode) : base("Google Play services not available: " + errorCode) { }
    }

    public class GooglePlayServicesRepairableException : Java.Lang.Exception { }
}

namespace Android.Gms.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        public static string DeviceAdvertisingId { get; set; } = "38400000-8cf0-11bd-b23e-10b96e40000d";
        public static bool LimitAdTracking { get; set; }

        /// <summary>
        /// Answers at once on any thread, while the library blocks on a call to Play services and
        /// throws if it is called on the main thread.
        /// </summary>
        public static Info GetAdvertisingIdInfo(Context context)
        {
            var status = Android.Gms.Common.GooglePlayServicesUtil.DeviceStatus;
            if (status != Android.Gms.Common.ConnectionResult.Success) throw new Android.Gms.Common.GooglePlayServicesNotAvailableException(status);
            return new Info(DeviceAdvertisingId, LimitAdTracking);
        }

        public class Info : Java.Lang.Object
        {
            public Info(string id, bool limit) { Id = id; IsLimitAdTrackingEnabled = limit; }
            public string Id { get; }
            public bool IsLimitAdTrackingEnabled { get; }
        }
    }
}

namespace Android.Gms.Gcm
{
    /// <summary>GCM's client side: a received message intent carries "message_type" (absent: a plain message).</summary>
    public class GoogleCloudMessaging : Java.Lang.Object
    {
        public const string MessageTypeMessage = "gcm";
        public const string MessageTypeDeleted = "deleted_messages";
        public const string MessageTypeDeletedMessages = MessageTypeDeleted;
        public const string MessageTypeSendError = "send_error";
        private static readonly GoogleCloudMessaging TheInstance = new GoogleCloudMessaging();
        public static GoogleCloudMessaging GetInstance(Context context) => TheInstance;
        public string GetMessageType(Intent intent) => intent.GetStringExtra("message_type") ?? MessageTypeMessage;
    }
}

namespace Android.Gms.Analytics
{
    public class GoogleAnalytics : Java.Lang.Object
    {
        private static readonly GoogleAnalytics TheInstance = new GoogleAnalytics();
        public static GoogleAnalytics GetInstance(Context context) => TheInstance;
        public Tracker NewTracker(string trackingId) => new Tracker(trackingId);
    }

    public class Tracker : Java.Lang.Object
    {
        internal Tracker(string trackingId) { TrackingId = trackingId; }
        public string TrackingId { get; }
        public string AppVersion { get; private set; }
        public string ScreenName { get; private set; }
        public readonly List<IDictionary<string, string>> Sent = new List<IDictionary<string, string>>();
        public void SetAppVersion(string version) => AppVersion = version;
        public void SetScreenName(string name) => ScreenName = name;
        /// <summary>
        /// Hits stay in Sent exactly as given, without the tracker's screen name or app version
        /// merged in, while the library adds those fields and sends the hit to Google Analytics.
        /// </summary>
        public void Send(IDictionary<string, string> hit) { lock (Sent) Sent.Add(hit); }
    }
}

namespace Android.Gms.Analytics.HitBuilders
{
    public abstract class HitBuilder<T> : Java.Lang.Object where T : HitBuilder<T>
    {
        protected readonly Dictionary<string, string> Hit = new Dictionary<string, string>();
        protected HitBuilder(string type) { Hit["&t"] = type; }
        protected T Set(string key, object value) { Hit[key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture); return (T)this; }
        public T SetCustomDimension(int index, string dimension) => Set("&cd" + index, dimension);
        public IDictionary<string, string> Build() => new Dictionary<string, string>(Hit);
    }

    public class AppViewBuilder : HitBuilder<AppViewBuilder> { public AppViewBuilder() : base("screenview") { } }

    public class EventBuilder : HitBuilder<EventBuilder>
    {
        public EventBuilder() : base("event") { }
        public EventBuilder SetCategory(string v) => Set("&ec", v);
        public EventBuilder SetAction(string v) => Set("&ea", v);
        public EventBuilder SetLabel(string v) => Set("&el", v);
        public EventBuilder SetValue(long v) => Set("&ev", v);
    }

    public class TimingBuilder : HitBuilder<TimingBuilder>
    {
        public TimingBuilder() : base("timing") { }
        public TimingBuilder SetCategory(string v) => Set("&utc", v);
        public TimingBuilder SetVariable(string v) => Set("&utv", v);
        public TimingBuilder SetLabel(string v) => Set("&utl", v);
        public TimingBuilder SetValue(long v) => Set("&utt", v);
    }

    public class ExceptionBuilder : HitBuilder<ExceptionBuilder>
    {
        public ExceptionBuilder() : base("exception") { }
        public ExceptionBuilder SetDescription(string v) => Set("&exd", v);
    }

    public class TransactionBuilder : HitBuilder<TransactionBuilder>
    {
        public TransactionBuilder() : base("transaction") { }
        public TransactionBuilder SetTransactionId(string v) => Set("&ti", v);
        public TransactionBuilder SetAffiliation(string v) => Set("&ta", v);
        public TransactionBuilder SetRevenue(double v) => Set("&tr", v);
        public TransactionBuilder SetCurrencyCode(string v) => Set("&cu", v);
    }
}
