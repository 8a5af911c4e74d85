/*
 * Starts the AppsFlyer SDK at most once per instance, on a background task. It sets the key, turns
 * off IMEI collection, registers a conversion listener and sends tracking.
 * AppsFlyerConversionListener receives the SDK's attribution callbacks, logs each one and forwards
 * it as an event-streaming event.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Com.Appsflyer;
using Core.Http;
using EventStreaming;
using BRITEVEX.Shared.Analytics.AppsFlyer;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Android.Common.AppsFlyer
{
	public class AndroidAppsFlyer : IAppsFlyer
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(typeof(AndroidAppsFlyer).Name);

		private readonly Activity _activity;
		private readonly AppsFlyerSettings _settings;
		private readonly IEventStreaming _eventStreaming;
		private Task _initializeTask;

		public AndroidAppsFlyer(Activity activity, AppsFlyerSettings settings, IEventStreaming eventStreaming)
		{
			_activity = activity;
			_settings = settings;
			_eventStreaming = eventStreaming;
		}

		public Task Initialize()
		{
			// The first call starts the work, and later calls return the same cached task.
			return _initializeTask = _initializeTask ?? InitializeOnce();
		}

		private Task InitializeOnce()
		{
			// Exceptions are logged inside the task, so the returned task completes normally even
			// when the SDK fails.
			return Task.Factory.StartNew(() =>
			{
				try
				{
					Log.Info(LogCategory.ThirdParty, "Send tracking...");
					AppsFlyerLib.SetAppsFlyerKey(_settings.AppsFlyerKey);
					AppsFlyerLib.SetCollectIMEI(false);
					AppsFlyerLib.RegisterConversionListener(_activity, new AppsFlyerConversionListener(_eventStreaming));
					AppsFlyerLib.SendTracking(_activity);
					Log.Info(LogCategory.ThirdParty, "Send tracking completed.");
				}
				catch (System.Exception ex)
				{
					Log.Error(LogCategory.ThirdParty, "Send tracking failed.", ex);
				}

			});
		}
	}


	public class AppsFlyerConversionListener : Java.Lang.Object, IAppsFlyerConversionListener
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(typeof(AppsFlyerConversionListener).Name);
		private readonly IEventStreaming _eventStreaming;

		public AppsFlyerConversionListener(IEventStreaming eventStreaming)
		{
			_eventStreaming = eventStreaming;
		}

		public void OnAppOpenAttribution(IDictionary<string, string> paramMap)
		{
			// Serializes the map in query-string form for both the log line and the event.
			var paramsMapString = UriQueryBuilder.Build(paramMap);
			Log.Info(LogCategory.ThirdParty, $"OnAppOpenAttribution(paramMap = {paramsMapString})");
			LogEvent(() => new AppsFlyerAppOpenAttributionEvent(paramsMapString));
		}

		public void OnAttributionFailure(string paramString)
		{
			Log.Info(LogCategory.ThirdParty, $"OnAttributionFailure(paramString = {paramString})");
			LogEvent(() => new AppsFlyerAttributionFailureEvent(paramString));
		}

		public void OnInstallConversionDataLoaded(IDictionary<string, string> paramMap)
		{
			var paramsMapString = UriQueryBuilder.Build(paramMap);
			Log.Info(LogCategory.ThirdParty, $"OnInstallConversionDataLoaded(paramMap = {paramsMapString})");
			LogEvent(() => new AppsFlyerInstallConversionDataLoadedEvent(paramsMapString));
		}

		public void OnInstallConversionFailure(string paramString)
		{
			Log.Info(LogCategory.ThirdParty, $"OnInstallConversionFailure(paramString = {paramString})");
			LogEvent(() => new AppsFlyerInstallConversionFailureEvent(paramString));
		}

		/// <summary>
		/// The event is built through a factory so that construction errors are caught too.
		/// Failures become warnings and never propagate back into the SDK callback.
		/// </summary>
		private void LogEvent(System.Func<ESEventBase> factory)
		{
			try
			{
				var eventBase = factory();
				_eventStreaming.SendEvent(eventBase);
			}
			catch (System.Exception ex)
			{
				Log.Warn(LogCategory.Application | LogCategory.ThirdParty, $"Send ES event failed: {ex.Message}");
			}
		}
	}
}
