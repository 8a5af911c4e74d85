/*
 * Prepares a bonus minigame that runs on the newer engine rather than from an XML configuration.
 * Init creates the resource manager, gets the minigame instance for the game id from
 * MiniGameFactory, gives it a scene provider over that resource manager, and starts the bonus
 * start request. BuildResult awaits the request, passes the response and the spin parameters to
 * the game, and runs its restore or start preload hook. It then returns the game instance together
 * with the response in a NewBonusPreloaderResult.
 */
namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Machines.MiniGames.Infra;
    using Machines.Resources;
    using Machines.Controllers.PreloaderResults;
    using Machines.Networking.API;
    using Networking.Model;
    using SYDENOR.Common.UI;
    using Shared.API.Model.GameNRE;
    using Shared.Common;

    public class NewEngineBonusPreloaderStrategy : AbstractBonusPreloaderStrategy
    {
        public delegate NewEngineBonusPreloaderStrategy Factory(int gameId, bool isRestored, SpinResponseEx spinResponse);

        private readonly MiniGameFactory _factory;
        /// <summary>
        /// Set in Init. BuildResult uses it without a null check, so Init must run first.
        /// </summary>
        private MiniGameBaseNewEngine _game;

        public NewEngineBonusPreloaderStrategy(int gameId, bool isRestored, SpinResponseEx spinResponse, MiniGameFactory factory, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachineResourceFactory resourceManager)
            : base(gameId, executionStrategies, machinesExecutionStrategies, isRestored, spinResponse, resourceManager)
        {
            _factory = factory;
        }

        public override void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            _resourceManager = _machineResourceFactory.Create(ContentDirectory);
            _game = _factory.GetMinigame<MiniGameBaseNewEngine>(_gameId);
            _game.InitWithSceneProvider(new SceneProvider(_resourceManager));

            StartRequestTask(gameApi, viewContext, stopToken);
        }

        public override void Load(IProgress<float> progress, CancellationToken stopToken)
        {
            // Nothing is loaded here. The method only reports a progress value of 85.
            progress.Report(85f);
        }

        public override async Task<OperationResult<BonusPreloaderResultBase>> BuildResult(CancellationToken stopToken)
        {
            OperationResult<CommonResponse> taskResult = await _startRequesTask;

            // Unlike the XML strategy, a cancelled stopToken also produces an empty result, even
            // when the request itself completed.
            if (stopToken.IsCancellationRequested || taskResult.IsCancelled)
                return new OperationResult<BonusPreloaderResultBase>();

            if (taskResult.Result == null)
                return new OperationResult<BonusPreloaderResultBase>(null);

            var processor = new Processor(taskResult.Result);

            // The game receives the processor and the additional parameters before either preload
            // hook is awaited.
            _game.InitWithProcessor(processor);

            var additionalParams = new AdditionalBonusGameParams() { SpinResponse = _spinResponse };

            _game.InitWithAdditionalParams(additionalParams);

            // The state of the response picks the hook. Restored runs OnRestorePreload, and any
            // other state runs OnStartPreload.
            if (taskResult.Result.GetState() == BonusState.Restored)
            {
                await _game.OnRestorePreload();
            }
            else
            {
                await _game.OnStartPreload();
            }

            var result = new NewBonusPreloaderResult()
            {
                MiniGameInstance = _game,
                ResourceManager = _resourceManager,
                StartResponse = taskResult.Result,
                AdditionalParams = additionalParams
            };

            return new OperationResult<BonusPreloaderResultBase>(result);
        }
    }
}
