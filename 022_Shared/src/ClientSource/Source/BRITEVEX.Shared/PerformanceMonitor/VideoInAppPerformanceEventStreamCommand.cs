/*
 * Logs two analytics events around a video in-app message. A start event is sent immediately, and
 * a process event follows about two seconds later, measured on the game frame pulse. Both carry
 * FPS, memory in megabytes, the stored splash timing value and the video type under the
 * "app_statistic" funnel.
 */
using System;
using System.Threading;
using SYDENOR.Common.Env;
using SYDENOR.Common.PerfomanceMonitor;
using SYDENOR.Common.Settings;
using BRITEVEX.Analytics;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using Evtero;

namespace BRITEVEX.Shared.PerformanceMonitor
{
    public class VideoInAppPerformanceEventStreamCommand : IVideoInAppPerformanceEventStreamCommand
    {
        private readonly FpsMonitor _fpsMonitor;
        private readonly IDeviceInfo _deviceInfo;
        private readonly RenvatraAnalytics _analytics;
        private readonly Game _game;
        private readonly ApplicationSettingsProvider _settingsProvider;
        private const int DelayMs = 2000;
        /// <summary>
        /// Each Execute overwrites this field, so overlapping calls send their delayed event with
        /// whichever message was stored last.
        /// </summary>
        private UserMessageModel _message;

        public VideoInAppPerformanceEventStreamCommand(Game game, FpsMonitor fpsMonitor, IDeviceInfo deviceInfo, RenvatraAnalytics analytics, ApplicationSettingsProvider settingsProvider)
        {
            _game = game;
            _fpsMonitor = fpsMonitor;
            _deviceInfo = deviceInfo;
            _settingsProvider = settingsProvider;
            _analytics = analytics;
        }

        /// <summary>
        /// This method is async void, so callers cannot await it and any exception from the wait or
        /// logging is not returned to them.
        /// </summary>
        public async void Execute(UserMessageModel message, int videoType, CancellationToken token)
        {
            // The value defaults to 0 when the "SplashPerfomanceIndex" property is absent. The
            // same value is sent in both events.
            var timeLoadingSplash = _settingsProvider.GetProperty("SplashPerfomanceIndex", 0L);
            _message = message;
            SendStartPerformanceEvent(timeLoadingSplash, videoType);
            await GameTimer.Wait(DelayMs, _game.FramePulse);
            // Cancellation is checked only after the wait, so the start event is always sent and
            // cancelling only suppresses the second event.
            if (!token.IsCancellationRequested)
            {
                SendProcessPerformanceEvent(timeLoadingSplash, videoType);
            }
        }

        private void SendStartPerformanceEvent(long timeloadSplash, int videoType)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(InAppEvents.VideoInappStartPerformanceEvent(_message, _fpsMonitor.CurrentFps, CurrentMemory, TotalMemory, timeloadSplash, videoType)).ApplyFunnel("app_statistic").Build());
        }

        private void SendProcessPerformanceEvent(long timeloadSplash, int videoType)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(InAppEvents.VideoInappProcessPerformanceEvent(_message, _fpsMonitor.CurrentFps, CurrentMemory, TotalMemory, timeloadSplash, videoType)).ApplyFunnel("app_statistic").Build());
        }

        private double CurrentMemory
        {
            get { return GetMegabytes(_deviceInfo.MemoryUsage); }
        }

        private double TotalMemory
        {
            get { return GetMegabytes(_deviceInfo.TotalMemory); }
        }

        private double GetMegabytes(long bytes)
        {
            // The division is done in float and then rounded to whole megabytes. Example:
            // 1,610,612,736 bytes gives 1536.
            return Math.Round(bytes / 1024f / 1024f, 0);
        }
    }
}
