/*
 * Prepares a bonus game for preloading. It holds the game id, restore flag and spin response that
 * the server start request needs, and sends that request through a stack of retry and error-popup
 * wrappers. The outcome is then offered to subclasses in a second result form. An instance is set
 * up either by the first constructor alone, or by the second constructor followed by the fluent
 * With methods, each of which returns the same object. StartBonusRequestTask yields null until
 * StartRequestTask has run.
 */
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using NreCommonResponse = BRITEVEX.GameNRE.Model.CommonResponse;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public abstract class AbstractBonusPreloaderStrategy : AbstractPreloaderStrategy<PreloaderResults.BonusPreloaderResultBase>
    {
        /// <summary>
        /// Holds the pending start-bonus call built by StartRequestTask; it stays null until that
        /// method runs.
        /// </summary>
        protected Task<OperationResult<CommonResponse>> _startRequesTask;
        protected bool _isRestored;
        protected SpinResponseEx _spinResponse;

        /// <summary>
        /// Sets the game id, restore flag and spin response directly, so StartRequestTask can run
        /// without any With call.
        /// </summary>
        protected AbstractBonusPreloaderStrategy(int gameId, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, bool isRestored, SpinResponseEx spinResponse, MachineResourceFactory resourceManager)
            : base(gameId, executionStrategies, machinesExecutionStrategies, resourceManager, "BonusPreloaderStrategy")
        {
            _isRestored = isRestored;
            _spinResponse = spinResponse;
        }

        /// <summary>
        /// Leaves the game id, restore flag and spin response at their defaults, so callers must
        /// set them with WithGameId and WithParam before StartRequestTask reads them.
        /// </summary>
        protected AbstractBonusPreloaderStrategy(IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachinesResourceFactory resourceFactory, MachinesSceneFactory sceneFactory)
            : base(executionStrategies, machinesExecutionStrategies, "BonusPreloaderStrategy")
        {
            ResourceFactory = resourceFactory;
            SceneFactory = sceneFactory;
        }

        protected MachinesResourceFactory ResourceFactory { get; private set; }
        protected MachinesSceneFactory SceneFactory { get; private set; }
        /// <summary>
        /// Autofac lifetime scope assigned by WithScope; it is null until then.
        /// </summary>
        protected ILifetimeScope MinigameScope { get; private set; }
        protected BonusPreloaderContext BonusPreloaderContext { get; private set; }
        protected int BonusId { get; set; }

        /// <summary>
        /// Reads and writes the base field _gameId, so a value set here is the one StartRequestTask
        /// sends.
        /// </summary>
        protected int GameId
        {
            get { return _gameId; }
            set { _gameId = value; }
        }

        protected bool IsRestored
        {
            get { return _isRestored; }
            set { _isRestored = value; }
        }

        protected SpinResponseEx SpinResponse
        {
            get { return _spinResponse; }
            set { _spinResponse = value; }
        }

        protected IResourceLoader[] Components
        {
            get { return _components; }
            set { _components = value; }
        }

        /// <summary>
        /// Adapts _startRequesTask once with ToRequestResult and caches the adapter. If
        /// StartRequestTask later replaces the task, the comparison with _startBonusRequestSource
        /// notices and builds a fresh adapter, so repeated reads share one conversion per request.
        /// </summary>
        protected Task<MachinesRequestResult<NreCommonResponse>> StartBonusRequestTask
        {
            get
            {
                if (_startRequesTask == null)
                    return null;

                if (_startBonusRequestTask == null || _startBonusRequestSource != _startRequesTask)
                {
                    _startBonusRequestSource = _startRequesTask;
                    _startBonusRequestTask = ToRequestResult(_startRequesTask);
                }

                return _startBonusRequestTask;
            }
        }

        private Task<OperationResult<CommonResponse>> _startBonusRequestSource;
        private Task<MachinesRequestResult<NreCommonResponse>> _startBonusRequestTask;

        /// <summary>
        /// Maps the awaited request: a cancelled result becomes CancelledResult, a non-cancelled
        /// one with a null Result becomes InvalidResult, and any other result wraps the response.
        /// </summary>
        private static async Task<MachinesRequestResult<NreCommonResponse>> ToRequestResult(Task<OperationResult<CommonResponse>> task)
        {
            var result = await task;

            if (result.IsCancelled)
                return MachinesRequestResult<NreCommonResponse>.CancelledResult;

            if (result.Result == null)
                return MachinesRequestResult<NreCommonResponse>.InvalidResult;

            return new MachinesRequestResult<NreCommonResponse>(result.Result);
        }

        /// <summary>
        /// Sets BonusId together with the restore flag and spin response that StartRequestTask
        /// sends, then returns this so the call can chain with the other With methods.
        /// </summary>
        public AbstractBonusPreloaderStrategy WithParam(int bonusId, bool isRestored, SpinResponseEx spinResponse)
        {
            BonusId = bonusId;
            IsRestored = isRestored;
            SpinResponse = spinResponse;

            return this;
        }

        public AbstractBonusPreloaderStrategy WithGameId(int gameId)
        {
            GameId = gameId;
            return this;
        }

        /// <summary>
        /// Stores the context only; nothing in this class reads it, so it is left for subclasses.
        /// </summary>
        public AbstractBonusPreloaderStrategy WithContext(BonusPreloaderContext bonusPreloaderContext)
        {
            BonusPreloaderContext = bonusPreloaderContext;
            return this;
        }

        public AbstractBonusPreloaderStrategy WithScope(ILifetimeScope scope)
        {
            MinigameScope = scope;
            return this;
        }

        protected override string ContentDirectory { get { return "bonus"; } }

        protected void StartRequestTask(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            // Each With call wraps the call built so far in one of the execution strategies,
            // passing the view context, the stop token and a fallback OperationResult. Only the
            // already-played wrapper gets a fallback built from null; the others get the
            // parameterless form. _spinResponse must be non-null, because its BonusChoosenRoom
            // goes into the request.
            _startRequesTask = (
                Exec.AsyncBlock(() => gameApi.StartBonusGame(_gameId, _isRestored, _spinResponse.BonusChoosenRoom).AsOperationResult())
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, viewContext, new OperationResult<CommonResponse>(), stopToken))
                .With(func => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, viewContext, new OperationResult<CommonResponse>(), stopToken))
                .With(func => _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, viewContext, new OperationResult<CommonResponse>(null), stopToken))
                .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, viewContext, new OperationResult<CommonResponse>(), stopToken))
                .Build()
            );
        }
    }
}
