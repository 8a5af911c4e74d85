/*
 * Base for logout commands. Execute copies the stored last login type into LastLoginMode, using
 * None when unset, resets the setting to None, and only then starts RunLogoutFlow. Inside the flow
 * the previous mode is therefore available only through LastLoginMode.
 */
using System.Threading.Tasks;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;

namespace BRITEVEX.Login.API.Command
{
    public abstract class LogoutBaseCommand
    {
        private readonly IAppSettings _appSettings;

        protected LogoutBaseCommand(IAppSettings appSettings)
        {
            _appSettings = appSettings;
            LastLoginMode = LoginMode.None;
        }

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
