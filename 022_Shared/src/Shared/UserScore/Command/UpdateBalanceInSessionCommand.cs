/*
 * Refreshes the balance outside the event bus, returning the UpdateScores task so callers can
 * await the fetch and update.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.UserScore.Service;

namespace BRITEVEX.Shared.UserScore.Command
{
    public class UpdateBalanceInSessionCommand
    {
        private readonly UserScoreService _userScoreService;

        public UpdateBalanceInSessionCommand(UserScoreService userScoreService)
        {
            _userScoreService = userScoreService;
        }

        public Task Execute()
        {
            return _userScoreService.UpdateScores();
        }
    }
}
