/*
 * Gathers app-level event sources and logs their firings. AppEventAggregator owns six event
 * sources for crash reporting and notification launches and disposes them together. AppMonitor
 * subscribes to five of those sources through one cancellation token. Until it is disposed, it
 * writes crash summaries, send failures and notification opens to the log.
 */
using System;
using System.Threading;

using SYDENOR.Common.Logging;

using Core.Events;

using XLog;

namespace BRITEVEX.Shared
{
	public class AppEventAggregator : IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AppEventAggregator));

		private CancellationTokenSource _logCts;

		public readonly HistoricalEventSource<string> CrashSending = new HistoricalEventSource<string>();
		public readonly HistoricalEventSource<string> CrashSent = new HistoricalEventSource<string>();
		public readonly HistoricalEventSource<Tuple<string, Exception>> CrashSendFailed = new HistoricalEventSource<Tuple<string, Exception>>();

		public readonly HistoricalEventSource OpenedFromLocalNotification = new HistoricalEventSource();
		public readonly HistoricalEventSource OpenedFromRemoteNotification = new HistoricalEventSource();
		public readonly HistoricalEventSource<System.Collections.Generic.Dictionary<string, string>> ReceivedRemoteNotification = new HistoricalEventSource<System.Collections.Generic.Dictionary<string, string>>();

		/// <summary>
		/// Calls to this method are compiled in only when DEV_BUILD is defined; its handlers do
		/// nothing, and the subscriptions last until LogUnsubscribe cancels _logCts, which exists
		/// only after this method has run.
		/// </summary>
		[System.Diagnostics.Conditional("DEV_BUILD")]
		private void LogSubscribe()
		{
			_logCts = new CancellationTokenSource();

			CrashSending.SubscribeWithCancellation(_ => { }, _logCts.Token);
			CrashSent.SubscribeWithCancellation(_ => { }, _logCts.Token);
			CrashSendFailed.SubscribeWithCancellation(_ => { }, _logCts.Token);

			OpenedFromLocalNotification.SubscribeWithCancellation(() => { }, _logCts.Token);
			OpenedFromRemoteNotification.SubscribeWithCancellation(() => { }, _logCts.Token);
			ReceivedRemoteNotification.SubscribeWithCancellation(d => { }, _logCts.Token);
		}

		[System.Diagnostics.Conditional("DEV_BUILD")]
		private void LogUnsubscribe()
		{
			_logCts.Cancel();
		}

		/// <summary>
		/// Calls, including building the interpolated message argument, are compiled in only when
		/// DEV_BUILD is defined.
		/// </summary>
		[System.Diagnostics.Conditional("DEV_BUILD")]
		protected static void LogEvent(string @event)
		{
			Log.Debug(LogCategory.Application | LogCategory.Event, $"Event '{@event}' fired");
		}

		public void Dispose()
		{
			CrashSending.Dispose();
			CrashSent.Dispose();
			CrashSendFailed.Dispose();
			OpenedFromLocalNotification.Dispose();
			OpenedFromRemoteNotification.Dispose();
			ReceivedRemoteNotification.Dispose();
		}

	}


	public class AppMonitor : IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AppMonitor));

		private readonly CancellationTokenSource _cts;

		public AppMonitor(AppEventAggregator appEventAggregator)
		{
			// One token is shared by every subscription, so Dispose ends them all together.
			_cts = new CancellationTokenSource();

			appEventAggregator.CrashSending.SubscribeWithReplayWithCancellation(OnCrashSending, _cts.Token);
			appEventAggregator.CrashSent.SubscribeWithReplayWithCancellation(OnCrashSent, _cts.Token);
			appEventAggregator.CrashSendFailed.SubscribeWithReplayWithCancellation(OnCrashSentFailed, _cts.Token);

			appEventAggregator.OpenedFromLocalNotification.SubscribeWithReplayWithCancellation(OnOpenedFromLocalNotification, _cts.Token);
			appEventAggregator.OpenedFromRemoteNotification.SubscribeWithReplayWithCancellation(OnOpenedFromRemoteNotification, _cts.Token);
		}


		/// <summary>
		/// Splitting on both characters with empty entries removed treats "\r\n" line ends the same
		/// as "\n".
		/// </summary>
		private static readonly char[] LineSeparators = { '\n', '\r' };

		/// <summary>
		/// Logs a one-line crash summary from the first two stack trace lines. For
		/// "NullReferenceException: x\n  at Foo.Bar () [0x0]", the message is the first line and
		/// the frame is "  at Foo.Bar ()", cut just after the first closing parenthesis.
		/// </summary>
		private void OnCrashSending(string stackTrace)
		{
			var stackTraceLines = stackTrace.Split(LineSeparators, StringSplitOptions.RemoveEmptyEntries);

			string exceptMessage;
			if (stackTraceLines.Length == 0)
			{
				Log.Warn("Stack trace with only empty lines.");
				exceptMessage = "(empty)";
			}
			else
			{
				exceptMessage = stackTraceLines[0];
			}

			string frame;
			if (stackTraceLines.Length > 1)
			{
				var closingPosition = stackTraceLines[1].IndexOf(')');
				// When the second line has no ')', the whole line is kept as the frame.
				var frameClosingLength = closingPosition == -1 ? stackTraceLines[1].Length : closingPosition + 1;
				frame = stackTraceLines[1].Substring(0, frameClosingLength);
			}
			else
			{
				frame = "(unknown)";
			}

			Log.Info("Crash " + exceptMessage + " " + frame);
		}

		private void OnCrashSent(string stackTrace)
		{
		}

		/// <summary>
		/// Item1 holds the crash text and Item2 the exception raised while sending it.
		/// </summary>
		private void OnCrashSentFailed(Tuple<string, Exception> t)
		{
			Log.Error($"Failed to send crash '{t.Item1}'", t.Item2);
		}

		private void OnOpenedFromLocalNotification()
		{
			Log.Info("OpenFromNotification Local (empty)");
		}

		private void OnOpenedFromRemoteNotification()
		{
			Log.Info("OpenFromNotification Remote (empty)");
		}

		public void Dispose()
		{
			_cts.Cancel();
		}
	}
}
