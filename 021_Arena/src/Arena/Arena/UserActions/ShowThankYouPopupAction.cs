/*
 * Handles ThankYou messages by building a thank-you popup through the UI factory and showing it
 * through the overlay factory. The popup appears only when the user started the action; any other
 * source returns without showing anything. Both paths return the default result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.InApp.API.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions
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

        public override bool CanExecute(UserMessageModel message) => message.Data.Action == MessageAction.ThankYou;

        public override async Task<ActionResult> Execute(ControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // Any source other than UserInit skips the popup, so the same message coming from
            // elsewhere has no visible effect.
            if (source == ActionSource.UserInit)
            {
                 await controller.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<ThankYouPopup>());
                 return ActionResult.Default;
            }
            return ActionResult.Default;
        }
    }
}
