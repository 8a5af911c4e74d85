/*
 * Gathers recent log data together with a text description of the device, game, session and build,
 * and sends both through a log sender under a timeout. SendLastLogs builds both parts first and
 * then races the send against a delay. Only a send that finished successfully by the time the race
 * ends returns its result; otherwise the method returns null. The description resolves optional
 * parts from the container and leaves out any that cannot be resolved, and subclasses can add a
 * platform line at the end.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using XLog;
using Autofac;
using Autofac.Core;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using System.Threading.Tasks;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.Dev.Logging
{
    public class RenvatraLogSender
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RenvatraLogSender");
        private readonly Game _game;
        private readonly ILogSender _logSender;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IComponentContext _componentContext;

        public RenvatraLogSender(Game game, ILogSender logSender, IDeviceInfo deviceInfo, IComponentContext componentContext)
        {
            _game = game;
            _logSender = logSender;
            _deviceInfo = deviceInfo;
            _componentContext = componentContext;
        }

        public Task<String> SendLastLogs()
        {
            // Uses a default timeout of one day.
            return SendLastLogs(TimeSpan.FromDays(1.0));
        }

        public async Task<string> SendLastLogs(TimeSpan timeout)
        {
            Log.Info("Sending logs to Cards...");

            var logs = GetLogData();
            var description = GetLogDescription();

            var timeoutTask = Task.Delay(timeout);
            var sendLogTask = _logSender.SendLogs(logs, description);

            // WhenAny does not cancel the losing task, so a send that outlives the delay keeps
            // running but its result is dropped.
            await Task.WhenAny(timeoutTask, sendLogTask);

            // A send that faulted, was cancelled, or was still running when the delay ended all
            // count as failure here.
            if (sendLogTask.Status == TaskStatus.RanToCompletion)
            {
                Log.Info("Sending logs to Cards... OK");
                return sendLogTask.Result;
            }

            Log.Info("Sending logs to Cards... FAIL");
            return null;
        }

        /// <summary>
        /// Returns empty text by default. Whatever is returned becomes the last line of the
        /// description.
        /// </summary>
        protected virtual string GetPlatformLogDescription()
        {
            return string.Empty;
        }

        private string GetLogDescription()
        {
            var description = new StringBuilder();

            description.AppendLine(_deviceInfo.DeviceName);
            description.AppendLine(String.Format("{0} {1}", _deviceInfo.OsName, _deviceInfo.OsVersion));
            description.AppendLine(_deviceInfo.GetFullVersion());
            // Example: a total time of 1 hour 5 minutes 9 seconds prints as 01:05:09. The format
            // has no days part, so a total of 25 hours prints as 01:00:00.
            description.AppendLine(String.Format("GameTime: {0}", _game.TotalTime.ToString(@"hh\:mm\:ss")));
            try
            {
	            // When the session cannot be resolved, the user and session lines are left out and
	            // the rest of the description is still built.
	            var gameSession = _componentContext.Resolve<GameSession>();
	            description.AppendLine(String.Format("UserId: {0}", gameSession.Session.UserId));
	            description.AppendLine(String.Format("SessionId: {0}", gameSession.Session.SessionId));
            }
            catch (DependencyResolutionException) {}

            try
            {
	            var appSettings = _componentContext.Resolve<IAppSettings>();
	            var stageUrlName = ParseStageUrl(appSettings);
	            // A null URL, or a URL that matches no pattern, produces no stage line.
	            if (!string.IsNullOrWhiteSpace(stageUrlName))
	            {
		            description.AppendLine(String.Format("Stage: {0}", stageUrlName));
	            }
            }
            catch(DependencyResolutionException) { }

            description.AppendLine(String.Format("BranchHash{0}", BranchHashInfo.BranchHash));
            description.AppendLine(Dev.UI.BuildInfo.Info);

            var logDescription = GetPlatformLogDescription();
            description.AppendLine(logDescription);

            return description.ToString();
        }

        /// <summary>
        /// Extracts a stage label from the server URL. The pattern matches either a slash followed
        /// by a segment ending in json, or an equals sign followed by the characters up to the next
        /// ampersand. Example: for a URL ending in ?stage=abc&amp;x=1 with no json segment, the
        /// match is =abc, and removing the equals sign leaves abc.
        /// </summary>
        private static string ParseStageUrl(IAppSettings appSettings)
        {
	        var url = appSettings.CurrentServerUrl.Value;
            string stageName = null;

            if (url != null)
            {
                var m = Regex.Match(url,
                                    "/[^/]*?.json|\\=([^&]+)");

                if (m.Success)
                {
                    stageName = m.Value.Replace("=", string.Empty);

                    // LOCAL is appended only when the flag is exactly true. A false or null flag
                    // leaves the label unchanged.
                    if (appSettings.IsLocalDynamicConfig.Value == true)
                        stageName += " LOCAL";
                }
                else
                    stageName = string.Empty;
            }

            return stageName;
        }

        private static byte[][] GetLogData()
        {
            // Only the first storage found is used, and GetLastLogs is called on it with 2. When
            // no storage exists the result is null.
            var storage = LogManager.Default.Config.GetLogStorages().FirstOrDefault();
            return storage != null ? storage.GetLastLogs(2).ToArray() : null;
        }
    }
}
