/*
 * Times a section of work. Create starts a stopwatch, and Dispose stops it and logs the result on
 * a background task, so the monitor wraps the work in a using block. Each tag keeps its last
 * measured time in application settings under the tag plus SaveParameterName. The logged figure
 * averages that stored value with the new measurement.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Settings;
using XLog;
using System.Diagnostics;

namespace SYDENOR.Common.PerfomanceMonitor
{
	public class TimeMonitor : IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(TimeMonitor)}");
		public const string SplashTag = "Splash";
		public const string LevelUpTag = "levelUp";
		public const string SaveParameterName = "PerfomanceIndex";

		readonly Stopwatch _stopwatch;
		readonly string _tag;
		private readonly Func<ApplicationSettingsProvider> _settingsProvider;

		TimeMonitor(string tag, Func<ApplicationSettingsProvider> settingsProvider)
		{
			_tag = tag;
			_settingsProvider = settingsProvider;
			_stopwatch = Stopwatch.StartNew();
		}

		public static TimeMonitor Create(string tag, Func<ApplicationSettingsProvider> settingsProvider)
		{
			return new TimeMonitor(tag, settingsProvider);
		}

		public void Dispose()
		{
			_stopwatch.Stop();
			// The settings provider is only invoked inside this background task, off the disposing
			// thread.
			Task.Run(() => LoggingTimeInit(_stopwatch.ElapsedMilliseconds)).ConfigureAwait(false);
		}

		/// <summary>
		/// A stored 800 and a new 1200 log 1000 but store 1200, so the average spans only the last
		/// two runs. A stored 0, the default when nothing was saved, logs the raw time.
		/// </summary>
		private void LoggingTimeInit(long elapsedMilliseconds)
		{
			SettingProperty<long> saveProp = _settingsProvider().GetProperty(_tag + SaveParameterName, 0L);
			float result = elapsedMilliseconds;
			if (saveProp.Value > 0)
				result = (saveProp.Value + elapsedMilliseconds) / 2.0f;
			saveProp.Value = elapsedMilliseconds;
			Log.Info(_tag + " init time: " + result + "ms");
		}
	}
}
