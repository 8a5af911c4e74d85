/*
 * Builds and installs the process-wide logging configuration: caller-supplied targets receive Info
 * through Fatal, while Google Analytics and event-streaming targets receive only Error and Fatal.
 * StartLogging must run before ProvideGoogleAnalytics or ProvideEventStreaming, because those hand
 * services to targets created here and would otherwise dereference null fields. It also routes the
 * Facebook library's logging into XLog.
 */
using System;

using Facebook.Common;

using EventStreaming;

using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Logging;

using XLog;

namespace BRITEVEX.Arena.Dev
{
	public static class RenvatraLogConfigurator
	{
		static GoogleAnalyticsTarget _googleAnalyticsTarget;
		static EventStreamingTarget _eventStreamingTarget;

		public static void StartLogging(Func<IFormatter, Target[]> targets)
		{
			var formatter = new RenvatraLogFormatter();
			var config = new LogConfig(formatter) { IsEnabled = true };
			// The callback receives the shared formatter so caller targets format entries the same
			// way.
			foreach (Target target in targets(formatter))
			{
				config.AddTarget(XLog.LogLevel.Info, XLog.LogLevel.Fatal, target);
			}
			AddGoogleAnalyticsTarget(config);
			AddEventStreamingTarget(config);
			LogManager.Init(config);
			Log.Initialize(new FacebookLogger());
			// Logged after LogManager.Init so this startup message goes through the new
			// configuration.
			LogManager
				.Default
				.GetLogger("LogConfigurator", null)
				.Info($"Logging initialized. UtcNow is {DateTime.UtcNow:s}.");
		}

		public static void ProvideGoogleAnalytics(IGoogleAnalytics analytics)
		{
			_googleAnalyticsTarget.ProvideGoogleAnalytics(analytics);
		}

		public static void ProvideEventStreaming(IEventStreaming eventStreaming)
		{
			_eventStreamingTarget.ProvideEventStreaming(eventStreaming);
		}

		static void AddGoogleAnalyticsTarget(LogConfig config)
		{
			var googleAnalyticsFormatter = new GoogleAnalyticsFormatter();
			_googleAnalyticsTarget = new GoogleAnalyticsTarget(googleAnalyticsFormatter);
			config.AddTarget(XLog.LogLevel.Error, XLog.LogLevel.Fatal, _googleAnalyticsTarget);
		}

		static void AddEventStreamingTarget(LogConfig config)
		{
			_eventStreamingTarget = new EventStreamingTarget();
			config.AddTarget(XLog.LogLevel.Error, XLog.LogLevel.Fatal, _eventStreamingTarget);
		}
	}
}
