/*
 * Authentication facade that gets the user's Facebook state by authenticating with a fixed
 * permission list. It converts that state to the generic social user type and hands it to the base
 * class's social login, which produces the game session. Every other base dependency is passed
 * through unchanged.
 */
using Facebook.Common;
using Facebook.Common.Model;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.RegistrationReminders;
using SocialNetwork.Facebook.Utils;
using System.Threading;
using System.Threading.Tasks;
using OneConnect;

namespace BRITEVEX.Shared.Login
{
  public class FacebookAuthenticationFacade : AuthenticationFacade
  {
    /// <summary>
    /// Every Facebook login asks for these four permissions together.
    /// </summary>
    private static readonly string[] AllPermissions = new string[4]
    {
      "publish_actions",
      "user_friends",
      "email",
      "public_profile"
    };
    private readonly IFacebook _facebook;

    public FacebookAuthenticationFacade(SessionEventAggregator eventAggregator, IAuthenticationApi authenticationApiLegacy, IDeviceInfo deviceInfo, IAppSettings appSettings, RegistrationReminderSettings registrationReminderSettings, GameSession.Factory gameSessionFactory, AuthenticationExternalDataUpdater authenticationExternalDataUpdater, IFbLongLiveTokenProvider fbLongLiveTokenProvider, IOneConnect oneConnect, IFacebook facebook, LoginServiceAdapter loginServiceAdapter)
      : base(eventAggregator, authenticationApiLegacy, deviceInfo, appSettings, registrationReminderSettings, gameSessionFactory, authenticationExternalDataUpdater, fbLongLiveTokenProvider, oneConnect, loginServiceAdapter)
    {
      this._facebook = facebook;
    }

    /// <summary>
    /// Two steps run in order: Facebook authentication first, then the base login with the
    /// converted user. Only the second step receives the cancellation token.
    /// </summary>
    public override async Task<GameSession> LoginWithSocialNetwork(CancellationToken cancellation)
    {
      AuthenticationFacade.Log.Info(LogCategory.Application | LogCategory.Social | LogCategory.Api, "Getting SN state", (System.Exception) null);
      FacebookUser socialNetworkState = await this._facebook.Authenticate(FacebookAuthenticationFacade.AllPermissions, false);
      return await this.LoginWithSocialNetwork(FacebookToSocialNetworkConverter.ToSocialUser(socialNetworkState), cancellation);
    }
  }
}
