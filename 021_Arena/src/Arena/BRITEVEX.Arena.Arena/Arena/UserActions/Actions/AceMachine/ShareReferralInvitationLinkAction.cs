/*
 * Handles in-app messages whose action is OpenReferralInviteOverlay. It sends a
 * "ShareReferralInvitationLink" command to the "SM.FtueReferralReward" target through the generic
 * command proxy, passing a context built from the message and a child view context.
 */
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.FtueReferralReward.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.EventBusExtensions.Commands;
using EventBus.Extensions.RemoteApi;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.AceMachine
{
    public class ShareReferralInvitationLinkAction : UserActionBase
    {
        private readonly GenericCommandProxy _commandProxy;

        public ShareReferralInvitationLinkAction(GenericCommandProxy commandProxy)
        {
            _commandProxy = commandProxy;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            // Matches on the action value alone; no feature or segment check gates this action.
            return  message.Data.Action == MessageAction.OpenReferralInviteOverlay;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, 
            UserMessageModel message, ActionSource source)
        {
            // The child context is disposed as soon as the awaited command task completes, so it
            // is valid only for the duration of the command.
            using (var childViewContext = controller.ViewContext.CreateChild())
            {
                var context = new FtueReferralRewardContext(message, childViewContext);
                await _commandProxy.Execute("SM.FtueReferralReward", "ShareReferralInvitationLink", context);
            }
            // The result is Default once the command finishes; nothing from the command reaches
            // the caller.
            return ActionResult.Default;
        }
    }
}
