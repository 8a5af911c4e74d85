/*
 * Responds to BannerUpdateSlot messages by asking the application marketplace to open the update
 * page; the work is synchronous, so the result is wrapped in an already completed task.
 */
using BRITEVEX.InApp.API.UserMessages;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class UpdateRenvatraVersionUserAction : UserActionBase
    {
        private readonly IApplicationMarketplace _applicationMarketplace;

        public UpdateRenvatraVersionUserAction(IApplicationMarketplace applicationMarketplace)
        {
            _applicationMarketplace = applicationMarketplace;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.BannerUpdateSlot;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // Controller, message and source are not read; every matching message leads to the
            // same marketplace call.
            _applicationMarketplace.OpenUpdatePage();
            return Task.FromResult(ActionResult.Default);
        }
    }
}
