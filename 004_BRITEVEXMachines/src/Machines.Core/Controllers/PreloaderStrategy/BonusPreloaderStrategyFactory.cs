/*
 * Picks the bonus preloader strategy for a mini-game. It asks MiniGameFactory for the game's type
 * and checks which base it implements or derives from. The strategy itself comes from one of two
 * injected factory delegates, each taking the game id, restore flag and spin response.
 */
using System.Reflection;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public class BonusPreloaderStrategyFactory
    {
        private readonly MiniGameFactory _miniGameFactory;
        private readonly BonusXmlPreloaderStrategy.Factory _bonusPreloaderStarategyFactory;
        private readonly NewEngineBonusPreloaderStrategy.Factory _newEngineBonuspreloaderStrategyFactory;

        public BonusPreloaderStrategyFactory(
            MiniGameFactory miniGameFactory,
            BonusXmlPreloaderStrategy.Factory bonusPreloaderStarategyFactory,
            NewEngineBonusPreloaderStrategy.Factory newEngineBonuspreloaderStrategyFactory
        )
        {
            _miniGameFactory = miniGameFactory;
            _bonusPreloaderStarategyFactory = bonusPreloaderStarategyFactory;
            _newEngineBonuspreloaderStrategyFactory = newEngineBonuspreloaderStrategyFactory;
        }

        public IPreloaderStrategy<PreloaderResults.BonusPreloaderResultBase> CreateStrategy(int gameId, bool isRestored, SpinResponseEx spinResponse)
        {
            var type = _miniGameFactory.GetMinigameType(gameId); 
            // This check runs first, so a type that both implements IMiniGameEngine and derives
            // from MiniGameBaseNewEngine gets the XML strategy.
            if (typeof(IMiniGameEngine).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
            {
                return _bonusPreloaderStarategyFactory(gameId, isRestored, spinResponse);
            }

            if (typeof(MiniGameBaseNewEngine).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
            {
                return _newEngineBonuspreloaderStrategyFactory(gameId, isRestored, spinResponse);
            }

            // Any other type is rejected, with its name in the exception message.
            throw new System.NotSupportedException(type.Name);
        }
    }
}
