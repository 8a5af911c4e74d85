/*
 * Updates the shared game session with the games repository and bonus model from earlier steps. It
 * then stores an empty object under SetGameSessionData, the same name that
 * SetGameSessionDataExtender writes.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class UpdateGameSessionExtender : TaskResultNodeBase
    {
        private readonly GameSession _gameSession;
        private readonly IBalance _balance;
        
        public UpdateGameSessionExtender(GameSession gameSession,
                                         IBalance balance)
        {
            _gameSession = gameSession;
            _balance = balance;
        }
        
        public override Task Execute()
        {
            // Both results may be null if earlier steps did not store them, and UpdateState
            // receives them as they are.
            var gamesRepository = GetResult(RepositoryNames.GamesRepository) as GamesRepository;
            var bonusModel = GetResult(RepositoryNames.BonusModel) as BonusModel;

            UpdateSessionState(gamesRepository, bonusModel);

            // This is the same result name that SetGameSessionDataExtender sets. Whichever step
            // runs last overwrites the entry, which holds only a new object.
            SetResult(RepositoryNames.SetGameSessionData, new object());
            
            return Task.FromResult(Task.CompletedTask);   
        }

        private void UpdateSessionState(GamesRepository gamesRepository, BonusModel bonusModel)
        {
            _gameSession.UpdateState(gamesRepository, bonusModel);
        }
    }
}
