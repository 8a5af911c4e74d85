/*
 * Bundles what a login-mode binder receives from BoundLoginController: the mode-aware target, a
 * token the controller fills from its DisposeToken, the view context, the login source and the
 * controller itself as Parent. All fields are readonly and set once in the constructor.
 */
using System.Threading;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups.Social;

namespace BRITEVEX.SocialLogin.API.Controller
{
    public class LoginParams
    {
        public readonly IConnectToLoginModeAware ConnectToLoginModeAware;
        public readonly CancellationToken StopToken;
        public readonly IViewContext ViewContext;
        public readonly string LoginSource;
        public readonly BoundLoginController Parent;

        public LoginParams(
            IConnectToLoginModeAware connectToLoginModeAware,
            CancellationToken stopToken,
            IViewContext viewContext,
            string loginSource,
            BoundLoginController parent)
        {
            ConnectToLoginModeAware = connectToLoginModeAware;
            StopToken = stopToken;
            ViewContext = viewContext;
            LoginSource = loginSource;
            Parent = parent;
        }
    }
}
