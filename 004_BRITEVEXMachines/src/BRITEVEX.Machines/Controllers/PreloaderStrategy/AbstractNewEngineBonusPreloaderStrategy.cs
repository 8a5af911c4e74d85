/*
 * Base for bonus preloading with a new-engine minigame object. Init fetches that minigame from the
 * factory and gives it a scene factory, and Load only reports progress. BuildResult awaits the
 * start response and hands it to the minigame through a Processor, together with additional
 * parameters. It then awaits the subclass preload task and returns the minigame in the result.
 * BuildResult uses the Game field that Init sets, so Init must come first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.Boom.UI;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public abstract class AbstractNewEngineBonusPreloaderStrategy : AbstractBonusPreloaderStrategy
    {
        protected MiniGameBaseNewEngine Game;
        private readonly IMiniGameFactory _factory;
        private BonusPreloaderContext _bonusPreloaderContext;

        protected AbstractNewEngineBonusPreloaderStrategy(IMiniGameFactory factory, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachinesResourceFactory resourceFactory, MachinesSceneFactory sceneFactory) : base(executionStrategies, machinesExecutionStrategies, resourceFactory, sceneFactory)
        {
            _factory = factory;
        }

        public override void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            Game = _factory.GetMinigame<MiniGameBaseNewEngine>(GameId, MinigameScope);
            Game.InitWithSceneFactory(new MiniGameSceneFactory(SceneFactory));
        }

        public override void Load(IProgress<float> progress, CancellationToken stopToken)
        {
            // Reports a single fixed value and loads nothing; the actual preload happens in
            // BuildResult.
            progress.Report(85f);
        }

        protected abstract Task<MachinesRequestResult<GameNRE.Model.CommonResponse>> GetStartBonusResponse();
        protected abstract Task GetPreloadTask(GameNRE.Model.CommonResponse response);

        public override async Task<MachinesRequestResult<BonusPreloaderResultBase>> BuildResult(CancellationToken stopToken)
        {
            var requestResult = await GetStartBonusResponse();
            // The stop token is checked after the response arrives, so a stop request yields a
            // cancelled result even when the request itself succeeded.
            if(stopToken.IsCancellationRequested)
                return MachinesRequestResult<BonusPreloaderResultBase>.CancelledResult;

            if (requestResult.IsCancelled)
                return MachinesRequestResult<BonusPreloaderResultBase>.CancelledResult;

            if (requestResult.IsInvalid)
                return MachinesRequestResult<BonusPreloaderResultBase>.InvalidResult;

            var startBonusResponse = requestResult.Result;

            // The minigame receives the response and the parameters before preloading starts.
            var processor = new Processor(startBonusResponse);
            Game.InitWithProcessor(processor);

            var additionalParams = new AdditionalBonusGameParams
            {
                BonusId = BonusId,
                SpinResponse = SpinResponse,
                BonusPreloaderContext = BonusPreloaderContext
            };
            
            Game.InitWithAdditionalParams(additionalParams);

            // BuildResult finishes only after the preload task does; an exception from that task
            // propagates instead of a result.
            await GetPreloadTask(startBonusResponse);

            // The same additionalParams object is given to the minigame and stored in the result.
            return new MachinesRequestResult<BonusPreloaderResultBase>(
                new NewBonusPreloaderResult
                {
                    BonusId = BonusId,
                    MiniGameInstance = Game,
                    StartResponse = startBonusResponse,
                    AdditionalParams = additionalParams
                });
        }
    }
}
