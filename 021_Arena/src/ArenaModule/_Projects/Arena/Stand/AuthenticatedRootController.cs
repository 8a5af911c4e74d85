/*
 * Runs the authenticated flow in stand mode. On start it attaches a session monitor and builds a
 * loading controller. The load result decides what happens next: pick a game, complete as
 * disposed, or fall back to the login screen in a chosen mode. After a successful load, the steps
 * go select game, prepare resources, open game; each step swaps out the finished controller with
 * RemoveAndAdd and chains to the next through WaitForResult. Each opened game lives in its own
 * child lifetime scope kept in _gameScope, and game results loop back to selection or to resource
 * preparation.
 */
using System.Threading.Tasks;
using Autofac;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Init;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.SessionExpired;
using BRITEVEX.Arena.Splash;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Login.API.Model;
using BRITEVEX.Login.UI;
using SM.Machine.SSFF;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming;
using XLog;
using BRITEVEX.Contracts.Session;
using Evtero.Ext;

namespace BRITEVEX.Arena.Stand
{
    public class StandAuthenticatedRootController : ControllerWithResultBase<AuthenticatedRootResult>
    {
        protected static readonly Logger Log = LogManager.Default.GetLogger("AuthenticatedRootController");

        /// <summary>
        /// Parent scope: the load and session monitor controllers are created in it, and every game
        /// scope begins under it.
        /// </summary>
        private readonly ILifetimeScope _authScope;
        /// <summary>
        /// Scope of the game that is running now; null until the first OpenGame and replaced by
        /// each later one.
        /// </summary>
        private ILifetimeScope _gameScope;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraAnalytics _analytics;

        public StandAuthenticatedRootController(ILifetimeScope authScope, ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory, RenvatraAnalytics analitycs)
        {
            _authScope = authScope;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _analytics = analitycs;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // The monitor is built in the auth scope with a Source tag and added as a child, so it
            // lives as long as this controller does.
            var sessionMonitorController = _controllerFactory.CreateEx<SessionMonitorController>(_authScope)
                .WithContext(ViewContext).Set(c => c.Source = "relogin_in_root_controller").Build();
            AddController(sessionMonitorController);

            // RunFlow is async void, so OnStart returns before the LoadController exists.
            RunFlow();
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            Log.Info($"{nameof(StandAuthenticatedRootController)}. GameScope disposing. IsNull:{_gameScope == null}. Tag:{_gameScope?.Tag}. Hash:{_gameScope?.GetHashCode()}");
            // DisposeIfNotNull covers the case where no game was ever opened and _gameScope is
            // still null.
            _gameScope.DisposeIfNotNull();
        }

        /// <summary>
        /// make new scope for GAME controller and all dkiden from it
        /// </summary>
        private ILifetimeScope StartNewScope(string scope)
        {
            // The child scope gets the given tag, so "Game" scopes show up under the auth scope's
            // tag in the log below.
            var newScope = _authScope.BeginLifetimeScope(scope);
            Log.Info($"Scope started. Tag:{newScope.Tag}. Hash:{newScope.GetHashCode()}. ParentTag:{_authScope.Tag}. ParentHash:{_authScope.GetHashCode()}");
            var containerBuilder = new ContainerBuilder();
            // Registers the child scope as its own ILifetimeScope and IComponentContext, so
            // components resolved inside it get the child scope rather than the parent.
            containerBuilder.RegisterInstance(newScope).As<ILifetimeScope>().As<IComponentContext>();
            containerBuilder.Update(newScope.ComponentRegistry);
            return newScope;
        }

        private async void RunFlow()
        {
            // Construction is awaited through TaskUtils.Run, and the controller is added only once
            // that task returns it.
            var load1 = await TaskUtils.Run(() =>
            {
                var load = _controllerFactory.CreateEx<LoadController>(_authScope).WithCanvas(Canvas).Build();
                return load;
            });
            AddController(load1);
            Log.Info("Run WaitForResult in StandAuthenticatedRootController.RunFlow");
            this.WaitForResult(load1.Result, ProcessLoadResult);
        }

        private Task ProcessLoadResult(LoadResult result)
        {
            // Success goes to game selection and Disposed ends quietly; every other value, e.g.
            // UnknownError, returns to login.
            switch (result.Result)
            {
                case LoadingResult.Success:
                    return SelectGame(result);
                case LoadingResult.Disposed:
                    return DisposedFallback();
                default:
                    return FallbackToLogin(result.Result);
            }
        }

        /// <summary>
        /// Takes the base result type because it is reached both after loading and when a game
        /// returns BackToArenaResult; result.Controller is the finished controller that gets
        /// replaced.
        /// </summary>
        private async Task SelectGame(ControllerResultBase result)
        {
            _analytics.LogEvent(Events.ES.LoadingStepEvent("LoadController -> SelectGame"));
            var selectGameController =
                await _controllerFactory.CreateEx<StandSelectGameController>().WithContext(ViewContext).WithCanvas(Canvas)
                    .BuildAsync();
            RemoveAndAdd(result.Controller, selectGameController);

            Log.Info("Run WaitForResult in StandSelectGameController.SelectGame");
            this.WaitForResult(selectGameController.Result, PrepareResources);
        }

        private async Task PrepareResources(StandMachineControllerResultBase result)
        {
            _analytics.LogEvent(Events.ES.LoadingStepEvent("LoadController -> PrepareResources"));
            var gameResourcesController = await _controllerFactory.CreateEx<StandGameResourcesController>()
                .Set(c => c.GameInfo = result.Game).WithCanvas(Canvas).BuildAsync();
            RemoveAndAdd(result.Controller, gameResourcesController);

            Log.Info("Run WaitForResult in StandGameResourcesController.PrepareResources");
            this.WaitForResult(gameResourcesController.Result, OpenGame);
        }

        private async Task OpenGame(StandMachineControllerResultBase result)
        {
            _analytics.LogEvent(Events.ES.LoadingStepEvent("LoadController -> OpenGame"));
            // The new scope starts before the old one is disposed, so for a moment both exist.
            var newGameScope = StartNewScope("Game");
            SlotRootController gameController;
            // The overlay handle stays open while the game controller is built and swapped in;
            // leaving the using block disposes it.
            using (_overlayFactory.Show(ViewContext))
            {
                _controllerFactory.CreateEx<TournamaniaWinMonitorController>().WithContext(ViewContext).Build();
                gameController = await _controllerFactory.CreateEx<SlotRootController>(newGameScope)
                     .Set(c => c.GameInfo = result.Game).Set(c => c.ContestId = -1).WithCanvas(Canvas).BuildAsync();

                Log.Info($"GameScope disposing. IsNull:{_gameScope == null}. Tag:{_gameScope?.Tag}. Hash:{_gameScope?.GetHashCode()}");
                // The previous game's scope is released only after its replacement has finished
                // building in the new scope, and before the old controller is removed.
                _gameScope.DisposeIfNotNull();
                _gameScope = newGameScope;
                RemoveAndAdd(result.Controller, gameController);
            }

            Log.Info("Run WaitForResult in SlotRootController.OpenGame");
            // Waits on GameResult, not Result, so the game's exit decides the next step.
            this.WaitForResult(gameController.GameResult, ProcessGameResult);
        }


        private Task ProcessGameResult(ResultBase arenaResult)
        {
            if (arenaResult is BackToArenaResult)
            {
                // Back to arena: the game controller is swapped for a new selection controller.
                return SelectGame(arenaResult);
            }

            if (arenaResult is SwitchToGameResult)
            {
                var result = (SwitchToGameResult)arenaResult;
                // The switch event's game model is wrapped with the game controller so
                // PrepareResources replaces it. The old game scope stays alive until the next
                // OpenGame swaps it.
                return PrepareResources(new StandMachineControllerResultBase(result.Controller, result.Event.GameModel));
            }

            // Any result other than the two handled types ends the flow with an exception.
            throw new System.NotSupportedException($"Game completed with unknown result");
        }

        private Task DisposedFallback()
        {
            _analytics.LogEvent(Events.ES.LoadingStepEvent("LoadController -> DisposedFallback"));
            // Completes without a login mode, asking for the Authorization screen.
            Complete(new AuthenticatedRootResult(this, AuthenticatedRootResult.CompleteResult.Disposed, LoginMode.None,
                    LoginScreenMode.Authorization));
            return TaskUtils.CompletedTask;
        }

        private Task FallbackToLogin(LoadingResult result)
        {
            _analytics.LogEvent(Events.ES.LoadingStepEvent("LoadController -> FallbackToLogin"));
            // Maps UnknownError to UnknownError and ForceUpdateError to ForceUpdate; anything
            // else, e.g. a session error, maps to Relogin.
            var loginMode = result == LoadingResult.UnknownError
                ? LoginScreenMode.UnknownError
                : result == LoadingResult.ForceUpdateError
                    ? LoginScreenMode.ForceUpdate
                    : LoginScreenMode.Relogin;

            Complete(new AuthenticatedRootResult(this, AuthenticatedRootResult.CompleteResult.ErrorFallback, LoginMode.None, loginMode));
            return TaskUtils.CompletedTask;
        }
    }
}
