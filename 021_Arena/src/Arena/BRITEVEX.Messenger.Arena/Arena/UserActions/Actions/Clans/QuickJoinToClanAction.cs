/*
 * For JoinToPublicClan messages, runs IQuickJoinToClanCommand on the controller. CanExecute
 * accepts the message only while the Clans segment is enabled.
 */
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Clans.API.Interfaces.Command;
using BRITEVEX.InApp.API.Model;
using SM.Localization.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Clans
{
    public class QuickJoinToClanAction : UserActionBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly CommandFactory _commandFactory;

        public QuickJoinToClanAction(IFeatureProvider featureProvider, CommandFactory commandFactory)
        {
            _featureProvider = featureProvider;
            _commandFactory = commandFactory;
        }

        public override bool CanExecute(UserMessageModel message) =>
             message.Data.Action == MessageAction.JoinToPublicClan && _featureProvider.IsSegmentIdEnabled(GameFeature.Clans);

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // Only the controller is passed; whatever the command does, the caller always receives
            // Default, so a join that does not happen is not reflected in the result.
            await _commandFactory.Get<IQuickJoinToClanCommand>().Execute(controller);
            return ActionResult.Default;
        }
    }
}
