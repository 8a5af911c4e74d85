/*
 * Base for relogin executors: subclasses supply PerformRelogin, and Execute wraps it with the skip
 * check, the in-progress flag on the shared settings, the notification through ReloginNotifier and
 * the success timestamp.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Relogin.API;
using BRITEVEX.Relogin.API.Settings;
using XLog;

namespace BRITEVEX.Relogin.Command
{
    public abstract class BaseReloginExecutor : IReloginExecutor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BaseReloginExecutor");

        protected readonly ReloginExecutorSettings Settings;
        private readonly ReloginNotifier _notifier;

        protected BaseReloginExecutor(ReloginExecutorSettings settings, ReloginNotifier notifier)
        {
            Settings = settings;
            _notifier = notifier;
            LastSuccessfulReloginTime = DateTime.MinValue;
        }

        public DateTime LastSuccessfulReloginTime { get; private set; }

        public async Task Execute(string source)
        {
            // Once the session is marked as killed, every call throws ApiResponseException without
            // attempting a relogin.
            if (Settings.IsSilentReloginSkipped)
            {
                Log.Info("Silent relogin skipped (" + source + "): the session was killed", null);
                throw new ApiResponseException("Silent relogin skipped");
            }

            // Cleared in finally, so the flag never stays set after a failed relogin. Notification
            // and timestamp happen only on success; LastSuccessfulReloginTime stays
            // DateTime.MinValue until then and uses local time.
            Settings.IsSilentReloginInProgress = true;
            try
            {
                var sessionData = await PerformRelogin(source);
                _notifier.NotifyRelogin(sessionData);
                LastSuccessfulReloginTime = DateTime.Now;
                Log.Info("Successful relogin (" + source + ")", null);
            }
            finally
            {
                Settings.IsSilentReloginInProgress = false;
            }
        }

        protected abstract Task<SessionData> PerformRelogin(string source);
    }
}
