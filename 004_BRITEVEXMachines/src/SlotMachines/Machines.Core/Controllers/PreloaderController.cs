/*
 * Runs a preloader screen. It shows a preloader scene, lets the assigned Strategy load on a
 * background thread while the preloader displays progress, asks the strategy for its result, and
 * publishes the outcome through the PreloaderResult task. Strategy and ResourceManager are public
 * fields that must be set before the controller initializes and starts. The Cancel method, the
 * linked tokens and the _canCancel flag decide whether a run ends as complete, stopped or
 * cancelled. A cancelled or stopped run also unloads the strategy's resources on dispose.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Audio;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Src.Utils;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Sound.Modules;
using BRITEVEX.Machines.UI.Controls;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Machines.Controllers
{
    public partial class PreloaderController<TResult> : ControllerBase, ICancallable where TResult : class
    {
        #region API

        public class ResultBase : ControllerResultBase, Bind.IPreloaderResult
        {
            public ResultBase(PreloaderController<TResult> controller) : base(controller) { }
        }

        public class CancelResult : ResultBase
        {
            public CancelResult(PreloaderController<TResult> controller) : base(controller) { }
        }

        public class StopResult : ResultBase
        {
            public StopResult(PreloaderController<TResult> controller) : base(controller) { }
        }

        public class CompleteResult : ResultBase
        {
            public TResult PreloaderResult { get; private set; }

            public CompleteResult(PreloaderController<TResult> controller, TResult result) : base(controller)
            {
                PreloaderResult = result;
            }
        }

        /// <summary>
        /// Callers await this task for the outcome; it stays pending until OnStart reaches
        /// Complete.
        /// </summary>
        public Task<ResultBase> PreloaderResult { get { return _preloaderResult.Task; } }
        private readonly TaskCompletionSource<ResultBase> _preloaderResult = new TaskCompletionSource<ResultBase>();

        #endregion

        private static readonly Logger Log = LogManager.Default.GetLogger("PreloaderController");

        private readonly Game _game;
        private readonly IGameApi _gameApi;
        private readonly MachineResourceFactory _machineResourceFactory;
        private readonly SYDENOR.Common.Navigation.INavigationStack _navigationStack;
        private readonly MachineScreenController _screenController;
        private PreloaderBase _preloader;
        private SceneObject _preloaderSceneObject;
        private IResourceManager _resultResourceManager;
        private bool _isCancelled;
        /// <summary>
        /// True from OnStart until BuildResult returns, the window in which Cancel marks the run as
        /// cancelled.
        /// </summary>
        private bool _canCancel;
        private readonly CancellationTokenSource _cancelationSource;

        public IResourceManager ResourceManager;

        public IPreloaderStrategy<TResult> Strategy;

        public PreloaderController(Game game, IGameApi gameApi, MachineResourceFactory machineResourceFactory, NavigationStack navigationStack, MachineScreenController screenController)
        {
            _game = game;
            _gameApi = gameApi;
            _machineResourceFactory = machineResourceFactory;
            _navigationStack = navigationStack;
            _screenController = screenController;

            _cancelationSource = new CancellationTokenSource();
        }

        protected override void OnInitialize()
        {
            // When InitializeFromFactory returns true the scene setup below is skipped; otherwise
            // ResourceManager must already be able to build scene.object.
            if (InitializeFromFactory()) return;
            ResourceManager.Build<SceneObject>("scene.object");
            _preloaderSceneObject = ResourceManager.Get<SceneObject>("scene.object");
            _preloaderSceneObject.RestartStateMachine();

            _preloader = new Preloader(_game, _preloaderSceneObject);

            _screenController.FixSlotSceneForAspects(_preloader, _preloaderSceneObject.Model.Size);
        }

        protected override async void OnStart()
        {
            _navigationStack.Register(this);

            _canCancel = true;
            Canvas.AddChild(_preloader);
            Log.Info(LogCategory.Machine, "Preloader scene is added to hierarchy");

            // Init runs before loading. The strategy's ResourceManager is captured afterwards so
            // OnDispose can unload it if the run ends cancelled.
            Strategy.Init(_gameApi, ViewContext, StopToken);
            _resultResourceManager = Strategy.ResourceManager;
            try
            {
                // ConfigureAwait(false) lets the rest of OnStart continue off the original
                // context, which is why Done is marshalled back through the game below. A load
                // failure that was not a cancellation ends the run as CancelResult.
                await TaskUtils.RunLong(LoadAsync).ConfigureAwait(false);
            }
            catch (Exception)
            {
                Complete(new CancelResult(this));
                return;
            }

            OperationResult<TResult> result;
            // After a cancelled load, BuildResult is skipped and an empty OperationResult is used
            // instead.
            if (_isCancelled)
            {
                result = new OperationResult<TResult>();
            }
            else
            {
                _preloader.Report(95);
                result = await Strategy.BuildResult(StopToken);

                // From here on Cancel no longer marks the run as cancelled, though it still
                // cancels the token.
                _canCancel = false;

                _game.MarshalAsync(() => _preloader.Done());
            }

            // For example, if BuildResult returns a value but Cancel ran while _canCancel was
            // true, _isCancelled is set and the run ends as CancelResult instead of
            // CompleteResult. A completed result with a null value ends as StopResult.
            if (result.IsCompleted && result.Result != null && !_isCancelled)
            {
                Complete(new CompleteResult(this, result.Result));
            }
            else if (result.IsCompleted && result.Result == null)
            {
                Complete(new StopResult(this));
            }
            else
            {
                Complete(new CancelResult(this));
            }
        }

        private void LoadAsync()
        {
            Guard.EnsureThread(Guard.ThreadType.Background);

            // Links this controller's own cancel source with the stop and dispose tokens, so
            // Cancel, stopping or disposing each ends the load.
            var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(_cancelationSource.Token, StopToken, DisposeToken);
            try
            {
                Strategy.Load(_preloader, cancellationSource.Token);
            }
            catch (Exception e)
            {
                // An error raised after any linked token has fired counts as cancellation and is
                // swallowed; OnStart then decides the outcome from _isCancelled.
                if (cancellationSource.IsCancellationRequested)
                {
                    Log.Trace(LogCategory.Machine, "Cancelled loading preloader strategy");
                    return;
                }

                Log.Warn(LogCategory.Machine, "Failed to load preloader strategy", e);
                // Rethrowing lets OnStart's catch end the run as CancelResult.
                throw;
            }
        }

        protected override void OnStop()
        {
            Canvas.RemoveChild(_preloader);
            ResourceManager?.Unload();
            _navigationStack.Unregister(this);
        }

        protected override void OnDispose()
        {
            _preloader.Dispose();

            // Only a run flagged as cancelled unloads the strategy's resources; after a
            // CompleteResult they are left loaded.
            if (_isCancelled && _resultResourceManager != null)
            {
                _resultResourceManager.Unload(true);
            }

            ViewContext.Dispose();
        }

        private void Complete(ResultBase result)
        {
            // Flagging stop and cancel outcomes here is what makes OnDispose unload the strategy's
            // resources. TrySetResult keeps the first outcome and ignores any later one.
            if (result is CancelResult || result is StopResult)
            {
                _isCancelled = true;
            }
            _preloaderResult.TrySetResult(result);
        }

        public void Cancel()
        {
            // Copies _canCancel into the flag, so a Cancel before OnStart or after BuildResult
            // returns does not mark the run cancelled; the token is cancelled either way.
            _isCancelled = _canCancel;
            _cancelationSource.Cancel();
        }
    }
}
