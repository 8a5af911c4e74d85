using BRITEVEX.Login.API.Model;
using BRITEVEX.Social.OneConnect.Model;
using SocialNetwork.Features;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;

namespace BRITEVEX.Login.API.Controller
{
    /// <summary>
    /// The login flow's controller: the root sets how it starts (Mode) and, for a forced login, the user it logs in
    /// (SocialNetworkUser, OneConnectUser: what AuthenticatedRootResult hands back after a login from inside the game);
    /// it completes with the login's result once a session is made.
    /// </summary>
    public abstract class LoginBaseController : UIControllerWithResultBase<ControllerResultBase>
    {
        protected LoginBaseController(IUIFactory uiFactory, IOverlayFactory overlayFactory)
            : base(uiFactory, overlayFactory)
        {
            Mode = LoginScreenMode.Normal;
        }

        public LoginScreenMode Mode { get; set; }

        public SocialNetworkUser SocialNetworkUser { get; set; }

        public OneConnectUserInfo OneConnectUser { get; set; }
    }
}
