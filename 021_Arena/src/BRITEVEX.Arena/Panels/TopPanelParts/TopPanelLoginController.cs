/*
 * Shows the login screen with a close button, runs whichever login the user picks, and then
 * completes with a bool. The result is false when the popup result is cancelled and true in every
 * other case, whatever happened in the login itself. TopPanelIdentityController opens it in its
 * Standalone state. The Facebook path runs the social login command; the OneConnect path adds a
 * nested OneConnectLoginController and awaits it.
 */
using Core;
using BRITEVEX.Arena.Login.UI;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using Evtero.Scene.V3;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Localization.API;
using BRITEVEX.SocialLogin.API.Command;
using System.Threading.Tasks;
using BRITEVEX.Shared.OneConnect.Controller;
using BRITEVEX.Social.OneConnect.Model;

namespace BRITEVEX.Arena.Panels.TopPanelParts
{
    public class TopPanelLoginController : UIControllerWithResultBase<bool>
    {
        /// <summary>
        /// Passed with "top_panel" to SocialLoginParams, the same values TopPanelIdentityController
        /// uses.
        /// </summary>
        private const string ParentName = "AuthenticatedRootController";
        private readonly IControllerFactory _controllerContext;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ICommandFactory _commandFactory;
        
        public override bool HasFastInitialization => true;

        public TopPanelLoginController(UIFactory uiFactory, IControllerFactory controllerContext, IOverlayFactory overlayFactory,
            ICommandFactory commandFactory) : base(uiFactory, overlayFactory)
        {
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
            _commandFactory = commandFactory;
        }

        protected override void OnInitialize()
        {

        }

        protected override async void OnStart()
        {
            // The using block keeps the screen alive while the chosen login is awaited and
            // disposes it afterwards.
            using (LoginScreenWithOneConnect loginScreen = UIFactory.CreateAndInitialize<LoginScreenWithOneConnect>().WithCloseButton())
            {
                // Awaited with StopToken, so stopping this controller ends the wait.
                SYDENOR.Common.UI.OperationResult<LoginPopupResult> loginResult = await ViewContext.Show(loginScreen, StopToken);
                if (loginResult.IsCancelled)
                {
                    // A cancelled result completes with false and skips both logins.
                    Complete(false);
                    return;
                }

                // Any other result value runs no login but still falls through to Complete(true).
                switch (loginResult.Result)
                {
                    case LoginPopupResult.LoginToFacebook:
                        await LoginToFacebook();
                        break;
                    case LoginPopupResult.LoginToOneConnect:
                        await OneConnectLogin();
                        break;
                }
            }

            // True only means the popup was not cancelled, not that the login succeeded.
            Complete(true);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private Task LoginToFacebook()
        {
            return _commandFactory.Get<ISocialLoginCommand>().Execute(new SocialLoginParams(ParentName, "top_panel"));
        }

        private async Task OneConnectLogin()
        {
            // The OneConnectUserInfo result is discarded; only completion is awaited.
            await this.CreateAndAddController<OneConnectLoginController, OneConnectUserInfo>(_controllerContext, _overlayFactory);
        }
    }
}
