/*
 * Turns app-open signals into analytics events. The constructor subscribes to four root-aggregator
 * streams. Pushes and deeplinks are classified into an open reason, while resume and launch each
 * log a fixed statistics event. Dispose ends all four subscriptions.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Notifications
{
    public class ExternalAppOpenService : IDisposable
    {
        private const string SRestored = "RESTORED";
        private const string SLaunched = "LAUNCHED";
        private const string FbDeeplinking = "FB_DEEPLINKING";
        private const string UrlScheme = "UNKNOWN_URL_SCHEME";

        protected static readonly Logger Log = LogManager.Default.GetLogger(nameof(ExternalAppOpenService));
        private readonly IDisposable onPushReceived;
        private readonly IDisposable onAppResumed;
        private readonly IDisposable onAppLaunced;
        private readonly IDisposable onDeepLinked;
        /// <summary>
        /// This field is static, so each new instance overwrites it, and every instance's handlers
        /// then log through the most recently supplied analytics object.
        /// </summary>
        private static RenvatraAnalytics _analytics;

        public ExternalAppOpenService(RootEventAggregator rootEventAggregator,
            RenvatraAnalytics analytics)
        {
            _analytics = analytics;
            onPushReceived = rootEventAggregator.DataReceivedReplay.Subscribe(HandlePush);
            onAppResumed = rootEventAggregator.AppResumedReplay.Subscribe(AppResumed);
            onAppLaunced = rootEventAggregator.LaunchedReplay.Subscribe(AppLaunched);
            onDeepLinked = rootEventAggregator.LaunchedFromDeeplinkReplay.Subscribe(HandleRedirector);
        }

        private void HandlePush(Dictionary<string, string> parameters)
        {
            // A non-null "messagetype" value marks a local notification and takes precedence over
            // the Galmeria check. Pushes that match neither case log nothing.
            if (parameters.GetWithDefault("messagetype") != null)
            {
                SendAppOpenEvent("LOCAL_NTF");
            }
            else if (GalmeriaNotification.HasGalmeriaKeyFacade(parameters))
            {
                SendAppOpenEvent("GALMERIA");
            }
        }

        private void HandleRedirector(Dictionary<string, string> urlParams)
        {
            // A null map logs a warning and sends no open event.
            if (urlParams == null)
            {
                Log.Warn(LogCategory.Network | LogCategory.Application | LogCategory.Init, $"Absent Url params at deeplinking URL");
                return;
            }
            Log.Info(LogCategory.Network | LogCategory.Application | LogCategory.Init, $"Redirector URL params: {urlParams}");
            string channelType;
            // Only "ch" equal to "email" selects the unknown-URL-scheme reason. For example,
            // {"ch":"email"} sends UNKNOWN_URL_SCHEME, while {"ch":"sms"} or a map without "ch"
            // sends FB_DEEPLINKING.
            if (urlParams.TryGetValue("ch", out channelType))
            {
                switch (channelType)
                {
                    case "email":
                        SendAppOpenEvent(UrlScheme);
                        break;
                    default:
                        SendAppOpenEvent(FbDeeplinking);
                        break;
                }
            }
            else
            {
                SendAppOpenEvent(FbDeeplinking);
            }
        }

        /// <summary>
        /// Resume and launch log AppOpenStatisticsEvent, which is a different event type from the
        /// AppOpenReasonEvent used for pushes and deeplinks.
        /// </summary>
        private void AppResumed(Unit unit)
        {
            _analytics.LogEvent(() => new AppOpenStatisticsEvent(SRestored));
        }

        private void AppLaunched(Unit unit)
        {
            _analytics.LogEvent(() => new AppOpenStatisticsEvent(SLaunched));
        }

        private static void SendAppOpenEvent(string source)
        {
            _analytics.LogEvent(() => new AppOpenReasonEvent(source));
        }

        /// <summary>
        /// Ends all four subscriptions so the handlers stop running. The static analytics reference
        /// is left as it is.
        /// </summary>
        public void Dispose()
        {
            onPushReceived.Dispose();
            onAppResumed.Dispose();
            onAppLaunced.Dispose();
            onDeepLinked.Dispose();
        }
    }
}
