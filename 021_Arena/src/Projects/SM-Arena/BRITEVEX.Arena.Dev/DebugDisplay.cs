/*
 * Drives the on-screen debug overlay: the constructor hooks Update to the game's FramePulsate
 * event and fills a DebugLinesManager, capped at MaxLines, with frame rate, memory, version, asset
 * source, resolution, device id, request and task counters and pass timings. Each frame the
 * manager refreshes those lines, and GetDebugLines hands out its visible array while
 * ShowRunningLog is set. AddLine and RemoveLine change the set at run time, which makes the next
 * frame rebuild the visible lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.DebugInfo;
using SYDENOR.Common.Resources;
using BRITEVEX.Arena.Dev.DebugInfoLines;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Settings;
using XLog;
using System.Text.RegularExpressions;

namespace BRITEVEX.Arena.Dev
{
    using Game = Evtero.Game;
    public class DebugDisplay : IDebugDisplay
    {
        private const int MaxLinesCount = 12;

        private static readonly Logger Log = LogManager.Default.GetLogger("DebugDisplay");

        /// <summary>
        /// Shared zero-length list returned while the running log is hidden, so no list is made per
        /// call.
        /// </summary>
        private static readonly List<LineWithColor> Empty = new List<LineWithColor>(0);

        private readonly DebugLinesManager _debugLinesManager;

        public DebugDisplay(Game game, IDeviceInfo deviceInfo, AppSettings appSettings, ResourceManager resourceManager, Core.Http.HttpThrottler throttler)
        {
            game.FramePulsate += Update;

            // Placeholders are out of argument order: {0} size, {2} width divided by height to
            // three decimals, {1} coordinate system, {3} the HD marker; a 1920 by 1080 mode gives
            // 1.778.
            var resolutionStr = string.Format("Res: {0}@{2}, Coord: {1} {3}",
                                              game.GraphicsAdapter.CurrentDisplayMode.Size.ToString("x"),
                                              game.GraphicsDevice.CoordinateSystem.ToString("x"),
                                              ((double)game.GraphicsAdapter.CurrentDisplayMode.Width / game.GraphicsAdapter.CurrentDisplayMode.Height).ToString("F3"),
                                              deviceInfo.NeedHDResources ? "HD" : string.Empty);
            var udidStr = string.Format("UDID: {0}", deviceInfo.DeviceUniqueIdentifier);

            // The remote assets version is shown only when downloading from the server is on.
            var downloadFromServerStr = "Download from server: " + (resourceManager.DownloadFromServer ? resourceManager.RemoteAssetsVersion : "DISABLED");

            _debugLinesManager = new DebugLinesManager(MaxLines);

            _debugLinesManager.DebugLines.Add(new FpsDebugLine(100, game));
            _debugLinesManager.DebugLines.Add(new MemoryDebugLine(90, deviceInfo));
            _debugLinesManager.DebugLines.Add(new DebugLine(80, deviceInfo.GetFullVersion()));
            _debugLinesManager.DebugLines.Add(new DebugLine(75, downloadFromServerStr));
            _debugLinesManager.DebugLines.Add(new DebugLine(70, resolutionStr));
            _debugLinesManager.DebugLines.Add(new DebugLine(60, udidStr));
            _debugLinesManager.DebugLines.Add(new CustomDebugLine(41, (gameTime, colors) =>
            {
                // Switches to the warning color once more than one request is in flight.
                return new LineWithColor("Requests: " + throttler.RequestsOnAir, throttler.RequestsOnAir > 1 ? colors.WarningColor : colors.InfoColor);
            }, 1));
            _debugLinesManager.DebugLines.Add(new CustomDebugLine(40, (gameTime, colors) =>
            {
                return new LineWithColor(string.Format("Pending: {0} | Running: {1}", TaskUtils.PendingTasks, TaskUtils.RunningTasks), colors.InfoColor);
            }, 1));

            // Adds one timing line per entry of PassTimings, numbered 30, 29 and down, each bound
            // to its index.
            if (PerformanceCollector.PassTimings != null)
                _debugLinesManager.DebugLines.AddRange(Enumerable.Range(0, PerformanceCollector.PassTimings.Length)
                    .Select(idx => new PassesTimingsDebugLine(30 - idx, idx)));

            appSettings.IsLocalDynamicConfig.ValueChanged += isLocalDynamicConfig =>
            {
                try
                {
                    var sb = new StringBuilder();
                    var serverUrl = appSettings.CurrentServerUrl.Value;
                    if (serverUrl != null)
                    {
                        // Takes either a path segment ending in yml, such as "/dev.yml" at the end
                        // of the server URL, or the text after the first "=" up to the next "&";
                        // Replace then drops the "=", so a query value abc yields abc.
                        var matchFileDynamicConfig = Regex.Match(serverUrl, @"/[^/]*?.yml|\=([^&]+)");
                        if (matchFileDynamicConfig.Success)
                        {
                            sb.Append(matchFileDynamicConfig.Value.Replace("=", ""));
                            if (isLocalDynamicConfig == true)
                            {
                                sb.Append(" LOCAL");
                            }
                        }
                        else
                        {
                            // With no match the builder stays empty, and a line with empty text is
                            // still added.
                            sb.Append(string.Empty);
                        }
                        // Each change of the setting adds another line; none is removed here.
                        _debugLinesManager.DebugLines.Add(new DebugLine(50, sb.ToString()));
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn(BRITEVEX.Shared.Logging.LogCategory.Application, "Unexpected error", ex);
                }               
            };
            ShowRunningLog = true;
        }

        public bool ShowRunningLog { get; set; }

        private void Update(GameTime gameTime)
        {
            _debugLinesManager.Update(gameTime);
        }

        public IReadOnlyList<LineWithColor> GetDebugLines()
        {
            // VisibleLines is null until the first frame has run Update.
            if (ShowRunningLog)
                return _debugLinesManager.VisibleLines;
            return Empty;
        }

        public int MaxLines => MaxLinesCount;

        public void AddLine(DebugLine debugLine)
        {
            _debugLinesManager.DebugLines.Add(debugLine);
        }

        public void RemoveLine(DebugLine debugLine)
        {
            _debugLinesManager.DebugLines.Remove(debugLine);
        }
    }
}
