using System.Threading.Tasks;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Login.API.Command
{
    /// <summary>
    /// A logout: the login mode the app kept is taken (LastLoginMode, for the flow to know what to log out of) and
    /// cleared, so the next start shows the login screen, then the flow of the subclass runs (LegacyLogoutCommand:
    /// the social network's own logout).
    /// </summary>
    public abstract class LogoutBaseCommand
    {
        private readonly IAppSettings _appSettings;

        protected LogoutBaseCommand(IAppSettings appSettings)
        {
            _appSettings = appSettings;
            LastLoginMode = LoginMode.None;
        }

        // the login mode of the session being logged out of (LoginMode.None before Execute)
        protected LoginMode LastLoginMode { get; private set; }

        public Task Execute()
        {
            LastLoginMode = _appSettings.LastLoginType ?? LoginMode.None;
            _appSettings.LastLoginType = LoginMode.None;
            return RunLogoutFlow();
        }

        protected abstract Task RunLogoutFlow();
    }
}
