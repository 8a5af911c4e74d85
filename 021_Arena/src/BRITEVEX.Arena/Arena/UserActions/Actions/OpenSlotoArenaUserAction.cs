/*
 * Handles the three SlotoArena message actions by running OpenSlotoClubArenaCommand with the arena
 * page that matches the action. GetArenaPage maps the two leaderboard actions to their leaderboard
 * pages and everything else, including plain OpenSlotoArena, to the arena home. The command runs
 * only if the game session's SlotoClub model repository is not empty, and otherwise the message is
 * consumed with no effect. The method returns a completed task with the default result right after
 * calling the command.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.ClubArena;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenSlotoArenaUserAction : UserActionBase
    {
        private readonly CommandFactory _commandFactory;
        private readonly GameSession _gameSession;

        public OpenSlotoArenaUserAction(CommandFactory commandFactory, GameSession gameSession)
        {
            _commandFactory = commandFactory;
            _gameSession = gameSession;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenSlotoArena == message.Data.Action || 
                   MessageAction.OpenSlotoArenaRaceLeaderboard == message.Data.Action ||
                   MessageAction.OpenSlotoArenaPointsLeaderboard == message.Data.Action;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // This is checked on every call. An empty repository skips the command entirely and
            // offers no fallback page.
            if (!_gameSession.SlotoClubModelRepository.IsEmpty)
            {
                _commandFactory.Get<OpenSlotoClubArenaCommand>().Execute(controller, GetArenaPage(message.Data.Action));
            }
            
            return Task.FromResult(ActionResult.Default);
        }

        /// <summary>
        /// Example: OpenSlotoArenaPointsLeaderboard gives PointsLeaderboard, while OpenSlotoArena
        /// hits the default branch and gives ArenaHome.
        /// </summary>
        private static SlotoClubArenaPage GetArenaPage(MessageAction messageAction)
        {
            switch (messageAction)
            {
                case MessageAction.OpenSlotoArenaRaceLeaderboard:
                    return SlotoClubArenaPage.RaceLeaderboard;
                
                case MessageAction.OpenSlotoArenaPointsLeaderboard:
                    return SlotoClubArenaPage.PointsLeaderboard;
                
                // This branch also catches any action that CanExecute would reject, so a direct
                // call with another action still yields ArenaHome.
                default:
                    return SlotoClubArenaPage.ArenaHome;
            }
        }
    }
}
