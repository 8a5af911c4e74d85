/*
 * New-engine bonus strategy that sends a start request. Init first lets the base fetch the
 * minigame and then starts the request, and BuildResult awaits the StartBonusRequestTask from that
 * call. The preload path is chosen from the server response rather than from the restore flag: a
 * response whose state is Restored runs the restore preload, and any other state runs the start
 * preload.
 */
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.Boom.UI;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public class RequestNewEngineBonusPreloaderStrategy : AbstractNewEngineBonusPreloaderStrategy
    {
        public RequestNewEngineBonusPreloaderStrategy(IMiniGameFactory factory, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachinesResourceFactory resourceFactory, MachinesSceneFactory sceneFactory, ILifetimeScope scope) : base(factory, executionStrategies, machinesExecutionStrategies, resourceFactory, sceneFactory)
        {
            WithScope(scope);
        }

        public override void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            // Game is set by the base call before the request starts.
            base.Init(gameApi, viewContext, stopToken);
            StartRequestTask(gameApi, viewContext, stopToken);
        }

        protected override Task<MachinesRequestResult<GameNRE.Model.CommonResponse>> GetStartBonusResponse()
        {
            return StartBonusRequestTask;
        }

        protected override Task GetPreloadTask(GameNRE.Model.CommonResponse response)
        {
            // For example, a response in any state other than Restored preloads as a new start,
            // even when the restore flag was set.
            if (response.GetState() != BonusState.Restored)
                return Game.OnStartPreload();

            return Game.OnRestorePreload();
        }

        public delegate RequestNewEngineBonusPreloaderStrategy Factory(int gameId, BonusPreloaderContext bonusPreloaderContext, SpinResponseEx spinResponse);
    }
}
