/*
 * Shared base for actions that open the one-reward widget. ExecuteInternal first checks the
 * loyalty and rewards services for maintenance. It then either shows a maintenance popup or runs
 * OpenOneRewardWidgetCommand with the deeplink chosen by the subclass. Subclasses only pick a
 * message action and a deeplink string.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.CommonViews.Popups;
using Evtero.Scene.V3;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using SYDENOR.Common.View;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.Trs.API.Contracts.Service;
using System.Threading.Tasks;
using Evtero;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Trs
{
    public abstract class TrsUserActionBase : UserActionBase
    {
        private readonly CommandFactory _commandFactory;
        private readonly ILoyaltyService _loyaltyService;
        private readonly ITrsService _trsService;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;

        protected TrsUserActionBase(CommandFactory commandFactory, ILoyaltyService loyaltyService, ITrsService trsService, IOverlayFactory overlayFactory, UIFactory uiFactory)
        {
            _commandFactory = commandFactory;
            _loyaltyService = loyaltyService;
            _trsService = trsService;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
        }

        protected async Task<ActionResult> ExecuteInternal(IControllerBase controller, UserMessageModel message,
            ActionSource source, string deeplink)
        {
            // If either service reports maintenance, the widget is not opened at all; the popup
            // replaces it.
            if (_loyaltyService.IsMaintenance || _trsService.IsMaintenance)
            {
                // The popup is built lazily through the factory delegate and shown on the overlay
                // factory; the action's task completes only after this call's task does.
                await controller.CreateAndShowPopup<Unit, AbstractNode>(_overlayFactory,
                    () => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>());
            }
            else
            {
                // A command instance is fetched from the factory on each call; its second argument
                // is passed as null, and only the deeplink varies between subclasses.
                await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(controller, null, deeplink);
            }

            // Both branches end with Default, so callers cannot tell from the result which path
            // ran.
            return ActionResult.Default;
        }
    }
}
