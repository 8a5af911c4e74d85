/*
 * New-engine bonus strategy that sends no start request. Its start response is an empty
 * CommonResponse returned in an already completed task. Preloading always takes the start path and
 * never the restore path, even when the restore flag is set.
 */
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public class NoRequestNewEngineBonusPreloaderStrategy : AbstractNewEngineBonusPreloaderStrategy
    {
        public NoRequestNewEngineBonusPreloaderStrategy(IMiniGameFactory factory, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachinesResourceFactory resourceFactory, MachinesSceneFactory sceneFactory, ILifetimeScope scope) : base(factory, executionStrategies, machinesExecutionStrategies, resourceFactory, sceneFactory)
        {
            WithScope(scope);
        }


        /// <summary>
        /// Sets the bonus id, restore flag and spin response on this instance and returns it, so
        /// BonusPreloaderStrategy can chain WithContext and WithGameId.
        /// </summary>
        public AbstractBonusPreloaderStrategy WithParam(int bonusId, bool isRestored, SpinResponseEx spinResponse)
        {
            BonusId = bonusId;
            IsRestored = isRestored;
            SpinResponse = spinResponse;

            return this;
        }

        /// <summary>
        /// No network call happens; the result wraps a newly constructed CommonResponse.
        /// </summary>
        protected override Task<MachinesRequestResult<GameNRE.Model.CommonResponse>> GetStartBonusResponse() 
            => Task.FromResult(new MachinesRequestResult<GameNRE.Model.CommonResponse>(new GameNRE.Model.CommonResponse()));
        protected override Task GetPreloadTask(GameNRE.Model.CommonResponse response)
        {
            return Game.OnStartPreload();
        }

        public delegate NoRequestNewEngineBonusPreloaderStrategy Factory(int gameId, BonusPreloaderContext bonusPreloaderContext, SpinResponseEx spinResponse);
    }
}
