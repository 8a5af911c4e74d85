/*
 * Completes the base logout flow by also signing out of Facebook when the last login used Facebook
 * mode. Any other mode finishes at once with an already completed task.
 */
using System.Threading.Tasks;
using Core.Utils;
using Facebook.Common;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Login.API.Command;

namespace BRITEVEX.Arena.Login
{
    //legacy
    public class LegacyLogoutCommand : LogoutBaseCommand
    {
        private readonly IFacebook _facebook;

        public LegacyLogoutCommand(IAppSettings appSettings, IFacebook facebook) : base(appSettings)
        {
            _facebook = facebook;
        }

        protected override Task RunLogoutFlow()
        {
            return LogoutFromSocialNetwork();
        }

        private Task LogoutFromSocialNetwork()
        {
#pragma warning disable 612
            if (LastLoginMode == LoginMode.Facebook)
#pragma warning restore 612
            {
                return _facebook.Logout();
            }
            return TaskUtils.CompletedTask;
        }
    }
}
