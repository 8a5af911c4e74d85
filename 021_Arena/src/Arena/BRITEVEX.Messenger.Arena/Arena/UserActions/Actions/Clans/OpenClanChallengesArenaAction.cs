/*
 * Opens a specific clan challenge for OpenClanChallengePopup messages. The challenge id is taken
 * from the message's ActionData. The simple challenges command then runs with an impression stream
 * tagged with the clan page in-app source. No feature or segment check gates this action.
 */
using EventBus.Events.Data;
using BRITEVEX.InApp.API.UserMessages;
using SYDENOR.Common.Controllers.Infra;
using JetBrains.Annotations;
using BRITEVEX.Clans.API.Interfaces.Command;
using SM.ClansChallenges.API.Public.Command;
using SM.ClansChallenges.API.Public.Model;
using BRITEVEX.InApp.API.Model;
using SM.Localization.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using XLog;
using BRITEVEX.AutofacExtensions.Factories;
using System.Threading.Tasks;
using SM.Emotions.API.Model;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Clans
{
    public class OpenClanChallengesArenaAction : UserActionBase
    {
        /// <summary>
        /// This static logger hides the one inherited from UserActionBase, so entries from this
        /// class carry its own name.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(OpenClanChallengesArenaAction));
        private readonly CommandFactory _commandFactory;

        public OpenClanChallengesArenaAction(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public override bool CanExecute(UserMessageModel message)=>
             message.Data.Action == MessageAction.OpenClanChallengePopup ;

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // ActionData is used directly as the challenge id string, with no parsing.
            var challengeId = message.ActionData;
            var streamModel = new ImpressionEventStreamModel(ChallengeArenaImpressionSource.ClanPageInApp);
            // A null or empty id is treated as a misconfigured message: it is logged as an error,
            // nothing opens, and Default is still returned.
            if (!string.IsNullOrEmpty(challengeId))
            {
                
                await _commandFactory.Get<IOpenClanChallengesArenaSimpleCommand>().ExecuteSimple(controller, challengeId, streamModel);
            }
            else
            {
                Log.Error("Incorrect InApp configuration,  message.ActionData should contain challengeId");
            }
            
            
            return ActionResult.Default;
        }
    }
}
