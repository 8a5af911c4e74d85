/*
 * Handles ThankYou messages by showing a ThankYouPopup through the overlay factory, with the popup
 * view created and initialized by the UI factory. Like the settings action, it opens only for the
 * Login and Advert action sources, and any other source consumes the message without showing
 * anything. The method waits for CreateAndShowPopup to complete before returning the default
 * result.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class ShowThankYouPopupAction : UserActionBase
    {
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        
        public ShowThankYouPopupAction(UIFactory uiFactory, IOverlayFactory overlayFactory)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.ThankYou == message.Data.Action; 
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            if (source == ActionSource.Login || source == ActionSource.Advert)
            {
                // The popup view is built inside a delegate that CreateAndShowPopup invokes, not
                // before the call, so no view exists when the source check fails.
                await controller.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<ThankYouPopup>());
            }

            return ActionResult.Default;
        }
    }
}
