/*
 * Handles ShowChoosePromo messages by creating a ChooseYourPromoInAppController through the
 * controller and overlay factories and adding it under the current controller, with the whole
 * message handed to it. The controller's result type is InAppPopupResult, but this action does not
 * inspect it. It returns the default result after the awaited call, and the controller's stop
 * token is passed along.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.UserMessages;
using SYDENOR.Common.View;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class ShowChoosePromoUserAction : UserActionBase
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        public ShowChoosePromoUserAction(IControllerFactory controllerFactory, IOverlayFactory overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.ShowChoosePromo == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            await controller.CreateAndAddController<ChooseYourPromoInAppController, InAppPopupResult>(_controllerFactory, _overlayFactory, promoController =>
            {
                // SetData runs inside the configuration callback and receives the full message,
                // with null as its second argument.
                promoController.SetData(message, null);
            }, null, null, controller.StopToken);

            return ActionResult.Default;

        }
    }
}
