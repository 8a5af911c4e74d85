/*
 * Base for login screen controllers producing a ControllerResultBase. It starts in Normal mode and
 * carries settable social network and OneConnect user info.
 */
using BRITEVEX.Login.API.Model;
using BRITEVEX.Social.OneConnect.Model;
using SocialNetwork.Features;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;

namespace BRITEVEX.Login.API.Controller
{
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
