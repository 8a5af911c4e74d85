/*
 * Builds the preloader strategy for one game's bonus from its preloader context, the spin response
 * and whether a start request should be sent. The strategy yields a BonusPreloaderResultBase.
 */
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;

namespace BRITEVEX.Machines.Bind
{
    public interface IBonusPreloaderStrategyFactory
    {
        IPreloaderStrategy<BonusPreloaderResultBase> CreateStrategy(
            int gameId,
            BonusPreloaderContext bonusPreloaderContext,
            bool sendStartRequest,
            SpinResponseEx spinResponse);
    }
}
