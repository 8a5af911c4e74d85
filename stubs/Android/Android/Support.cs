// Stand-in for the Android support library v4 (Xamarin.Android.Support.v4): NotificationCompat and WakefulBroadcastReceiver.
using Android.App;
using Android.Content;

namespace Android.Support.V4.App
{
    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _n = new Notification();
            private Style _style;
            public Builder(Context context) { }
            public Builder SetWhen(long when) { _n.When = when; return this; }
            public Builder SetSmallIcon(int icon) { _n.Icon = icon; return this; }
            public Builder SetContentText(string text) { _n.ContentText = text; return this; }
            public Builder SetTicker(string ticker) { _n.TickerText = ticker; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _n.Flags = autoCancel ? _n.Flags | NotificationFlags.AutoCancel : _n.Flags & ~NotificationFlags.AutoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _n.ContentIntent = intent; return this; }
            public Builder SetContent(Android.Widget.RemoteViews views) { _n.ContentView = views; return this; }
            public Builder SetSound(Android.Net.Uri sound) { _n.Sound = sound; return this; }
            /// <summary>
            /// The style is stored but Build never applies it to the notification, unlike the
            /// support library, where a style such as BigTextStyle shapes the expanded view.
            /// </summary>
            public Builder SetStyle(Style style) { _style = style; return this; }
            public Notification Build() => _n;
        }

        public abstract class Style : Java.Lang.Object { }

        public class BigTextStyle : Style
        {
            public string SummaryText { get; private set; }
            public BigTextStyle SetSummaryText(string text) { SummaryText = text; return this; }
        }
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>Hands an intent to a service while holding a wake lock; the device runs IntentServices at once.</summary>
    public abstract class WakefulBroadcastReceiver : BroadcastReceiver
    {
        public static ComponentName StartWakefulService(Context context, Intent intent) => context.StartService(intent);
        public static bool CompleteWakefulIntent(Intent intent) => true;
    }
}
