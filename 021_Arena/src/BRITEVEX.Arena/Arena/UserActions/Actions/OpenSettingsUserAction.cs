/*
 * Handles OpenSettings messages by creating a SettingsPopupController through the controller and
 * overlay factories and adding it under the current controller. The popup opens only when the
 * action source is Login or Advert, and for any other source the message is consumed with no
 * effect. The action waits for the CreateAndAddController task before returning the default
 * result.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenSettingsUserAction : UserActionBase
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        public OpenSettingsUserAction(IControllerFactory controllerFactory, IOverlayFactory overlayFactory)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenSettings == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // Other sources, such as Purchase, fall straight through to the default result without
            // showing anything.
            if (ActionSource.Login == source || ActionSource.Advert == source)
            {
                await controller.CreateAndAddController<SettingsPopupController, Unit>(_controllerFactory, _overlayFactory);
            }
            return ActionResult.Default;
        }
    }
}
