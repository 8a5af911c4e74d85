/*
 * Refreshes user scores, hands the refreshed service to event streaming, then publishes its
 * Balance under "BalanceModel", the key InitPushServiceExtender reads as IBalance.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Shared.Analytics;
using SM.UserScore.Service;
using UserScoreService = BRITEVEX.Shared.UserScore.Service.UserScoreService;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LoadUserScoreExtender : TaskResultNodeBase
    {
        private readonly UserScoreService _userScoreService;
        private readonly EventStreamingInitializer _eventStreamingInitializer;

        public LoadUserScoreExtender(UserScoreService userScoreService, EventStreamingInitializer eventStreamingInitializer)
        {
            _userScoreService = userScoreService;
            _eventStreamingInitializer = eventStreamingInitializer;
        }

        public override async Task Execute()
        {
            // Awaited first so that event streaming and the published balance see the updated
            // scores; an exception here stops the node before anything is published.
            await _userScoreService.UpdateScores();
            _eventStreamingInitializer.InitUserScore(_userScoreService);
            
            SetResult("BalanceModel", _userScoreService.Balance);
        }
    }
}
