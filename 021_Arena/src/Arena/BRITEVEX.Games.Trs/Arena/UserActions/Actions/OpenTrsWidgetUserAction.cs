/*
 * Opens the rewards widget at the "faq_kickstarter_bonus" deeplink when a message carries
 * OpenTotalRewards. Apart from the action it matches and this deeplink, it behaves exactly like
 * the benefit table action, including the maintenance popup from TrsUserActionBase.
 */
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using SYDENOR.Common.View;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Trs
{
    public class OpenTrsWidgetUserAction : TrsUserActionBase
    {
        public OpenTrsWidgetUserAction(CommandFactory commandFactory, BRITEVEX.Trs.API.Contracts.Service.ILoyaltyService loyaltyService,
            BRITEVEX.Trs.API.Contracts.Service.ITrsService trsService,
            IOverlayFactory overlayFactory, UIFactory uiFactory)
        : base(commandFactory, loyaltyService, trsService, overlayFactory, uiFactory) { }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.OpenTotalRewards;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // Only this deeplink string distinguishes the widget page opened here from the benefit
            // table action.
            return ExecuteInternal(controller, message, source, "faq_kickstarter_bonus");
        }
    }
}
