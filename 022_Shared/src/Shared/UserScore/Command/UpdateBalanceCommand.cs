/*
 * Event-bus command that refreshes the balance from the server and answers with the real balance.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.Shared.UserScore.Service;

namespace BRITEVEX.Shared.UserScore.Command
{
    public class UpdateBalanceCommand : EventBusCommand<object>
    {
        private readonly UserScoreService _userScoreService;

        public UpdateBalanceCommand(ResponseWithTopic responseWithTopic, IEventBusService busService,
            UserScoreService userScoreService) : base(responseWithTopic, busService)
        {
            _userScoreService = userScoreService;
        }

        protected override async Task ProcessCommand(object param)
        {
            await _userScoreService.UpdateScores();
            // Reports the real balance, not the display balance. If the fetch failed, UpdateScores
            // left the balance unchanged, so the previous real balance is returned.
            Result = _userScoreService.Balance.RealBalance;
        }
    }
}
