using System;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using BRITEVEX.Relogin.API;
using BRITEVEX.Relogin.API.Settings;
using XLog;

namespace BRITEVEX.Relogin.Command
{
    /// <summary>
    /// A silent relogin: the login of the session's kind (PerformRelogin, by the subclass) brings a new session,
    /// which the notifier hands to the game. While it runs, the settings say a silent relogin is in progress (the
    /// sessions-killed controller then keeps the old session id as expired); once that controller has shown its
    /// popup for the current session (IsSilentReloginSkipped), no silent relogin is made until the player answers it.
    /// </summary>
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
            if (Settings.IsSilentReloginSkipped)
            {
                Log.Info("Silent relogin skipped (" + source + "): the session was killed", null);
                throw new ApiResponseException("Silent relogin skipped");
            }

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
