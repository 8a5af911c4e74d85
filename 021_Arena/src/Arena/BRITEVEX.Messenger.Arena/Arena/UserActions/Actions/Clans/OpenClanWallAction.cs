/*
 * Opens the clan wall for OpenClanWall messages, but only when both the Clans and SocialWall
 * segments are enabled. Execute skips the command if the controller or its view context is no
 * longer alive when it runs.
 */
using EventBus.Events.Data;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Clans.API.Interfaces.Command;
using BRITEVEX.InApp.API.Model;
using SM.Localization.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using EventBus;
using BRITEVEX.AutofacExtensions.Controllers;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Clans
{
    public class OpenClanWallAction : UserActionBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly CommandFactory _commandFactory;

        public OpenClanWallAction(IFeatureProvider featureProvider, CommandFactory commandFactory)
        {
            _featureProvider = featureProvider;
            _commandFactory = commandFactory;
        }

        public override bool CanExecute(UserMessageModel message) =>
             message.Data.Action == MessageAction.OpenClanWall
            && _featureProvider.IsSegmentIdEnabled(GameFeature.Clans)
            && _featureProvider.IsSegmentIdEnabled(GameFeature.SocialWall);

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            
            // Guards against opening the wall on a screen that has been torn down in the meantime;
            // if either check fails, the action returns Default without side effects.
            if (!controller.IsAlive() || !controller.ViewContext.IsAlive)
                return ActionResult.Default;
            
            // The command receives only the controller; the message carries nothing it needs.
            await _commandFactory.Get<IOpenClanWallCommand>().Execute(controller);
            return ActionResult.Default;
        }
    }
}
