/*
 * Picks the preloader strategy for a bonus from the kind of minigame registered for the game id
 * and from whether a start request must be sent. Minigames assignable to IMiniGameEngine get one
 * of the XML strategies. Those deriving from MiniGameBaseNewEngine get one of the new-engine
 * strategies, which also receive the bonus context. Any other type ends in NotSupportedException.
 * Each call passes the bonus id, restore flag and spin response to one of the four injected
 * strategy instances through its With methods.
 */
using System.Reflection;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.MiniGames.Engine;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Common;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using MiniGameBase = BRITEVEX.Machines.MiniGames.Infra.MiniGameBase;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public class BonusPreloaderStrategy : IBonusPreloaderStrategyFactory
    {
        private readonly IMiniGameFactory _miniGameFactory;
        private readonly RequestBonusXmlPreloaderStrategy _requestXmlPreloaderStarategyFactory;
        private readonly NoRequestBonusXmlPreloaderStrategy _noRequestXmlPreloaderStarategyFactory;
        private readonly RequestNewEngineBonusPreloaderStrategy _requestNewBonuspreloaderStrategyFactory;
        private readonly NoRequestNewEngineBonusPreloaderStrategy _noRequestNewBonuspreloaderStrategyFactory;

        public BonusPreloaderStrategy(IMiniGameFactory miniGameFactory,RequestBonusXmlPreloaderStrategy requestXmlPreloaderStarategyFactory, NoRequestBonusXmlPreloaderStrategy noRequestXmlPreloaderStarategyFactory, RequestNewEngineBonusPreloaderStrategy requestNewBonuspreloaderStrategyFactory, NoRequestNewEngineBonusPreloaderStrategy noRequestNewBonuspreloaderStrategyFactory)
        {
            _miniGameFactory = miniGameFactory;
            _requestXmlPreloaderStarategyFactory   = requestXmlPreloaderStarategyFactory;
            _noRequestXmlPreloaderStarategyFactory = noRequestXmlPreloaderStarategyFactory;
            _requestNewBonuspreloaderStrategyFactory = requestNewBonuspreloaderStrategyFactory;
            _noRequestNewBonuspreloaderStrategyFactory = noRequestNewBonuspreloaderStrategyFactory;
        }

        public IPreloaderStrategy<PreloaderResults.BonusPreloaderResultBase> CreateStrategy(int gameId, BonusPreloaderContext bonusPreloaderContext, bool sendStartRequest, SpinResponseEx spinResponse)
        {
            var type = _miniGameFactory.GetMinigameType(gameId);

            // This test comes first, so a type that matched both base types would take the XML
            // path.
            if (typeof(IMiniGameEngine).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
            {
                // sendStartRequest selects the variant that issues the start request; the other
                // variant works without it.
                if (sendStartRequest)
                {
                    return _requestXmlPreloaderStarategyFactory
                        .WithParam(bonusPreloaderContext.BonusId, bonusPreloaderContext.IsRestore, spinResponse)
                        .WithGameId(gameId);
                }

                return _noRequestXmlPreloaderStarategyFactory
                    .WithParam(bonusPreloaderContext.BonusId, bonusPreloaderContext.IsRestore, spinResponse)
                    .WithGameId(gameId);
            }
            
            if (typeof(MiniGameBaseNewEngine).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()))
            {
                if (sendStartRequest)
                {
                    // Only the new-engine strategies receive the whole bonus context.
                    return _requestNewBonuspreloaderStrategyFactory
                        .WithParam(bonusPreloaderContext.BonusId, bonusPreloaderContext.IsRestore, spinResponse)
                        .WithContext(bonusPreloaderContext)
                        .WithGameId(gameId);
                }

                return _noRequestNewBonuspreloaderStrategyFactory
                    .WithParam(bonusPreloaderContext.BonusId, bonusPreloaderContext.IsRestore, spinResponse)
                    .WithContext(bonusPreloaderContext)
                    .WithGameId(gameId);
            }
            
            // The exception message is the name of the minigame type.
            throw new System.NotSupportedException(type.Name);
         
        }
    }
}
