/*
 * Runs the app's top-level screen flow by chaining child controllers on one shared root scene:
 * initialize, login, load, arena lobby, slot game, and the transitions between them. Each step
 * builds the next controller, swaps it in for the one that produced the result, awaits that
 * controller's result, and dispatches on the result's runtime type to the matching Process
 * overload. Three Autofac lifetime scopes are kept: the injected root scope, an "Authenticated"
 * scope that is replaced on every re-login, and a "Game" scope nested in the current authenticated
 * scope that exists only while a game controller runs. Disposable tokens from the ResourceManager
 * keep named content groups held while the screens that need them are shown. Most transition
 * handlers are async void and route their work through RunSafe.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Core.Utils;
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Resources;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Dev;
using BRITEVEX.Arena.Game;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.Login;
using BRITEVEX.Login.API.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Settings;
using XLog;
using ArenaLoadJob = BRITEVEX.Arena.Load.ArenaLoadJob;

namespace BRITEVEX.Arena.Init
{
  public class RootController : ControllerBase
  {
    private static readonly XLog.Logger Log = LogManager.Default.GetLogger("RootController");

    private readonly RenvatraGame _game;
    private readonly ControllerFactory _controllerContext;
    private readonly IOverlayFactory _loadingOverlayFactory;
    /// <summary>
    /// Container created in OnInitialize and passed as the canvas to every child controller built
    /// here. It is attached to the inherited Canvas in OnStart, detached in OnStop and disposed in
    /// OnDispose.
    /// </summary>
    private ContainerNode _rootScene;
    private readonly AppSettings _appSettings;
    private readonly ViewContext.Factory _viewContextFactory;
    private readonly ResourceManager _resourceManager;
    /// <summary>
    /// Built in OnInitialize but added only in ShowSplash. It is cleared once a login controller
    /// has replaced it.
    /// </summary>
    private InitializeController _initializeController;
    /// <summary>
    /// Injected scope. It is the parent of every "Authenticated" scope and the source of the social
    /// network service used for logout.
    /// </summary>
    private ILifetimeScope _rootScope;
    /// <summary>
    /// Current "Authenticated" scope. A new one is always created before the old one is disposed,
    /// so there is no point where no scope is set during a re-login.
    /// </summary>
    private ILifetimeScope _authScope;
    /// <summary>
    /// Child of _authScope, created by StartNewScope("Game"). It is disposed and set to null when
    /// the user leaves the game for the arena or for login.
    /// </summary>
    private ILifetimeScope _gameScope;
    /// <summary>
    /// Each token holds a ResourceManager content group while it is not disposed. Lobby and slot
    /// popup tokens are swapped as the user moves between lobby and game.
    /// </summary>
    private IDisposable _topPanelRetainToken;
    private IDisposable _popupsRetainToken;
    private IDisposable _slotPopupsRetainToken;
    private IDisposable _lobbyPopupsRetainToken;


    public RootController(RenvatraGame game, ILifetimeScope rootScope, ControllerFactory controllerContext, IOverlayFactory loadingOverlayFactory, AppSettings appSettings, ViewContext.Factory viewContextFactory, ResourceManager resourceManager)
    {
      _game = game;
      _rootScope = rootScope;
      _controllerContext = controllerContext;
      _loadingOverlayFactory = loadingOverlayFactory;
      _appSettings = appSettings;
      _viewContextFactory = viewContextFactory;
      _resourceManager = resourceManager;
    }

    protected override void OnInitialize()
    {
      // The container's DrawOrder is int.MaxValue, so no sibling under the root scene can have a
      // higher value. The ViewContext built on it is the context where loading overlays are shown.
      _rootScene = new ContainerNode(_game) {Id = "RootControllerScene"};
      var contentRoot = new ContainerNode(_game) {DrawOrder = int.MaxValue};
      _rootScene.AddChild(contentRoot);
      ViewContext = _viewContextFactory(contentRoot);

      // Only builds the controller here; ShowSplash adds it once the controller is started.
      _initializeController =
        _controllerContext.CreateEx<InitializeController>()
          .WithCanvas(_rootScene)
          .Build();
    }

    protected override void OnStart()
    {
      Canvas.AddChild(_rootScene);
      ShowSplash();
    }

    protected override void OnStop()
    {
      Canvas.RemoveChild(_rootScene);
    }

    protected override void OnDispose()
    {
      // The game scope is a child of the auth scope, so it is disposed first.
      _gameScope?.Dispose();
      _authScope?.Dispose();

      _rootScene.Dispose();
      ViewContext.Dispose();
    }

    /// <summary>
    /// Holds the "Popups" group before the initialize controller runs. It then hands that
    /// controller's result to HandleInitializationFinish. Unlike the later handlers, this await is
    /// not wrapped in RunSafe.
    /// </summary>
    private async void ShowSplash()
    {
      _popupsRetainToken = _resourceManager.GetOwnedContentManager("Popups");
      AddController(_initializeController);
      HandleInitializationFinish(await _initializeController.Result);
    }


    /// <summary>
    /// Subscribes a long-tap gesture that opens the service popup. Because of the Conditional
    /// attribute, calls to this method are removed unless DEV_BUILD is defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEV_BUILD")]
    void StartListeningToDebug()
    {
      var gestures = new Evtero.Input.GesturesGroup(_game.Platform.GameThreadEnvironment.SynchronizationContext)
      {
        TouchPanel = _game.Platform.TouchPanel
      };

      gestures.LongTap.Retain();
      gestures.LongTap.Listener.LongTap += TouchPanelOnLongTap;
    }

    /// <summary>
    /// Does nothing if the controller has already been asked to stop. An exception thrown while the
    /// controller is still running is logged and rethrown to the async void caller. An exception
    /// that arrives after stop is requested is dropped.
    /// </summary>
    async Task RunSafe(Func<Task> task)
    {
      if (StopToken.IsCancellationRequested)
        return;

      try
      {
        await task();
      }
      catch (Exception e)
      {
        if (!StopToken.IsCancellationRequested)
        {
          Log.Trace(LogCategory.Application, "UNHANDLED EXCEPTION", e);
          throw;
        }
      }
    }

    async void HandleInitializationFinish(ControllerResultBase result)
    {
      await RunSafe(async () =>
      {
        // This first authenticated scope is parented on the root scope, because no auth scope
        // exists yet.
        _authScope = StartNewScope("Authenticated");
        var loginController =
          await
            _controllerContext.CreateEx<LoginController>(_authScope)
              .WithCanvas(_rootScene)
              .BuildAsync();

        // The login controller replaces the initialize controller that produced the result. The
        // "Panels/Top" group is held only after this point.
        RemoveAndAdd(result.Controller, loginController);
        _topPanelRetainToken = _resourceManager.GetOwnedContentManager("Panels/Top");

        _initializeController = null;

        Process(await loginController.LoginResult);
      });
    }

    async void TouchPanelOnLongTap(Evtero.Input.Touch touch)
    {
      // Only long taps inside the top-left quarter of the display count. On a 1280x720 mode that
      // means X < 320 and Y < 180, using integer division.
      if (touch.Location.X < _game.Platform.DefaultGraphicsAdapter.CurrentDisplayMode.Width/4 &&
        touch.Location.Y < _game.Platform.DefaultGraphicsAdapter.CurrentDisplayMode.Height/4)
      {
        // Before the first login, _authScope is null, so the factory comes from the root scope.
        var controllerFactory = (_authScope ?? _rootScope).Resolve<ControllerFactory>();

        await this.CreateAndAddController<ServicePopupController, Unit>(controllerFactory, _loadingOverlayFactory);
      }
    }

    async void Process(LoginController.Result result)
    {
      await RunSafe(async () =>
      {
        // The job resolved here is passed to the load controller and then through ProcessLoad to
        // the arena controller, so both work on the same instance.
        var job = _authScope.Resolve<ArenaLoadJob>();
        var loadController =
          _controllerContext.CreateEx<LoadController>(_authScope)
            .Set(c => c.Job = job)
            .WithCanvas(_rootScene)
            .Build();

        RemoveAndAdd(result.Controller, loadController);

        ProcessLoad(await loadController.Result, job);
      });
    }

    /// <summary>
    /// A "Game" scope is parented on the current _authScope, so _authScope must not be null at that
    /// point. Any other name is parented on the root scope. The new scope registers itself as
    /// ILifetimeScope and IComponentContext, so components resolved from it that take either type
    /// receive this exact scope.
    /// </summary>
    ILifetimeScope StartNewScope(string scope)
    {
      var parentScope = scope == "Game" ? _authScope : _rootScope;
      var scopedLifetimeScope = parentScope.BeginLifetimeScope(scope);

      var builder = new ContainerBuilder();
      builder
        .RegisterInstance(scopedLifetimeScope)
        .As<ILifetimeScope>()
        .As<IComponentContext>();
      builder.Update(scopedLifetimeScope.ComponentRegistry);

      return scopedLifetimeScope;
    }

    async void ProcessLoad(LoadResult result, ArenaLoadJob job)
    {
      await RunSafe(async () =>
      {
        // Disposed means the load controller was torn down, so no further screen is opened.
        if (result.Result == LoadingResult.Disposed)
          return;

        if (result.Result == LoadingResult.Success)
        {
          // The lobby popups and lobby content are held before the arena controller is built. They
          // are released later when a game opens, or on login or logout from the arena.
          _lobbyPopupsRetainToken = new CompositeDisposable(_resourceManager.GetOwnedContentManager("Popups/LobbyPopups"), _resourceManager.GetOwnedContentManager("Lobby"));
          var controller =
            await
              _controllerContext.CreateEx<ArenaController>(_authScope)
                .WithCanvas(_rootScene)
                .Set(c => c.UserCameFromSource = ArenaNavigationSource.Login)
                .Set(c => c.Room = ArenaRoom.Default)
                .Set(c => c.LoadJob = job)
                .BuildAsync();

          RemoveAndAdd(result.Controller, controller);

          Redirect(await controller.CompleteTask.ConfigureAwait(true));
        }
        else
        {
          // Any result other than Success or Disposed returns the user to the login screen.
          await OpenLoginAfterLoading(result);
        }
      });
    }

    async Task OpenLoginAfterLoading(LoadResult result)
    {
      // The replacement scope and login controller are built under a loading overlay. The old auth
      // scope is disposed only after the new controller exists, and the overlay is closed even if
      // the build throws.
      var loginScope = StartNewScope("Authenticated");
      var lc = _loadingOverlayFactory.Show(ViewContext);
      LoginController loginController;
      try
      {
        loginController =
          await
            _controllerContext.CreateEx<LoginController>(loginScope)
              .Set(c => c.Mode = LoadingResult.UnknownError == result.Result
                ? LoginScreenMode.LetUserChooseAfterConnectionError
                : LoginScreenMode.LetUserChooseAfterError)
              .WithCanvas(_rootScene)
              .BuildAsync();

        RemoveController(result.Controller);
        _authScope.Dispose();
        _authScope = loginScope;

        AddController(loginController);
      }

      finally
      {
        lc.Dispose();
      }

      // Loops back into the normal login-to-load flow.
      Process(await loginController.LoginResult);
    }

    async void Process(ArenaController.OpenGameResult result)
    {
      await RunSafe(async () =>
      {
        // The game scope is created from the current auth scope. Slot popups are held before the
        // game controller is built.
        _gameScope = StartNewScope("Game");
        _slotPopupsRetainToken = _resourceManager.GetOwnedContentManager("Popups/SlotPopups");
        var lc = _loadingOverlayFactory.Show(ViewContext);
        MachineGameController controller;
        try
        {
          controller =
            await
              _controllerContext.CreateEx<MachineGameController>(_gameScope)
                .Set(c => c.GameInfo = result.GameInfo)
                .Set(c => c.ContestId = result.ContestId)
                .Set(c => c.Room = result.Room)
                .WithCanvas(_rootScene)
                .BuildAsync();

          RemoveAndAdd(result.Controller, controller);
          // Lobby popups are released only after the game controller has replaced the arena
          // controller.
          FreeToken(ref _lobbyPopupsRetainToken);
        }

        finally
        {
          lc.Dispose();
        }

        // The game's result decides the next screen: arena, login, logout or another game.
        Redirect(await controller.GameResult);
      });
    }


    /// <summary>
    /// A null token is ignored. The field is set to null afterwards, so repeated calls are no-ops.
    /// </summary>
    private void FreeToken(ref IDisposable token)
    {
      if (token != null)
      {
        token.Dispose();
        token = null;
      }
    }

    /// <summary>
    /// Switches rooms inside the arena. A loading controller sits between the old and new arena
    /// controllers, and "Panels/Bottom" is held only while that load runs.
    /// </summary>
    async void Process(ArenaController.OpenRoomResult result)
    {
      await RunSafe(async () =>
      {
        var job = _authScope.Resolve<ArenaLoadJob>();
        var controller = await PrepareLoadingController(job, result.Room, roomToRoom: true);

        var bottomPanelRetainToken = _resourceManager.GetOwnedContentManager("Panels/Bottom");

        RemoveAndAdd(result.Controller, controller);

        var reloadResult = await controller.Result;

        bottomPanelRetainToken.Dispose();

        if (reloadResult.Result != LoadingResult.Disposed)
        {
          // ClassicRoomInfoError still opens the arena, but with ArenaRoom.Default instead of the
          // requested room. Any other failure falls through to OpenLoginAfterLoading.
          if ((reloadResult.Result == LoadingResult.Success) || reloadResult.Result == LoadingResult.ClassicRoomInfoError)
          {
            var ctrller = await
              _controllerContext.CreateEx<ArenaController>(_authScope)
                .WithCanvas(_rootScene)
                .Set(c => c.UserCameFromSource = ArenaNavigationSource.Arena)
                .Set(c => c.Room = reloadResult.Result == LoadingResult.Success ? result.Room : ArenaRoom.Default)
                .Set(c => c.LoadJob = job)
                .BuildAsync();

            RemoveAndAdd(controller, ctrller);
            controller = null;

            Redirect(await ctrller.CompleteTask.ConfigureAwait(true));
          }

          else
          {
            controller = null;
            await OpenLoginAfterLoading(reloadResult);
          }
        }
      });
    }

    /// <summary>
    /// Builds an ArenaLoadingController that runs the job for the given room. It then nests the
    /// room-specific loading screen inside it, on the root scene, as a child controller. The caller
    /// awaits the outer controller's LoadResult.
    /// </summary>
    async Task<ControllerWithResultBase<LoadResult>> PrepareLoadingController(ArenaLoadJob job, ArenaRoom room, bool roomToRoom)
    {
      var loadingController =
        await
          _controllerContext.CreateEx<ArenaLoadingController>(_authScope)
            .Set(c => c.Job = job)
            .Set(c => c.Room = room)
            .WithCanvas(_rootScene)
            .BuildAsync();

      var controller = await CreateLoadingScreenController(room, roomToRoom);
      controller.SetCanvas(_rootScene);

      loadingController.AddController(controller);

      return loadingController;
    }

    /// <summary>
    /// Classic gets its own screen. Default gets the generic screen, with text shown only for
    /// room-to-room switches, not when returning from a game. Any other room throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    async Task<ControllerBase> CreateLoadingScreenController(ArenaRoom room, bool roomToRoom)
    {
      switch (room)
      {
        case ArenaRoom.Classic:
        var controller =
          await
            this._controllerContext.CreateEx<ClassicRoomLoadingScreenController>(_authScope)
              .BuildAsync();
        return controller;
        case ArenaRoom.Default:
        var genericController =
          await
            this._controllerContext.CreateEx<ArenaLoadingScreenController>(_authScope)
              .BuildAsync();
        genericController.ShowText = roomToRoom;
        return genericController;
        default:
          throw new ArgumentOutOfRangeException("room");
      }
    }


    async void Process(MachineGameController.SwitchToGameResult result)
    {
      await RunSafe(async () =>
      {
        // The new game scope is created while the old one is still alive. The old controller is
        // removed before its scope is disposed, so it never runs with a disposed scope.
        var gameScope = StartNewScope("Game");
        var lc = _loadingOverlayFactory.Show(ViewContext);
        MachineGameController controller;
        try
        {
          controller =
            await
              _controllerContext.CreateEx<MachineGameController>(gameScope)
                .Set(c => c.ContestId = result.ContestId)
                .Set(c => c.GameInfo = result.GameId)
                .WithCanvas(_rootScene)
                .BuildAsync();

          RemoveController(result.Controller);
          _gameScope.Dispose();
          _gameScope = gameScope;
          AddController(controller);
        }

        finally
        {
          lc.Dispose();
        }

        Redirect(await controller.GameResult);
      });
    }

    /// <summary>
    /// Returns from a game to the arena through a loading screen. The game scope is disposed as
    /// soon as the loading controller has replaced the game controller.
    /// </summary>
    async void Process(MachineGameController.BackToArenaResult result)
    {
      await RunSafe(async () =>
      {
        var job = _authScope.Resolve<ArenaLoadJob>();

        var controller = await PrepareLoadingController(job, result.Room, roomToRoom: false);
        RemoveAndAdd(result.Controller, controller);

        _gameScope.Dispose();
        _gameScope = null;


        var reloadResult = await controller.Result;

        if (reloadResult.Result != LoadingResult.Disposed)
        {
          if ((reloadResult.Result == LoadingResult.Success) || reloadResult.Result == LoadingResult.ClassicRoomInfoError)
          {
            // Lobby content is held again before the arena controller is built. Slot popups are
            // released only after the arena controller has been swapped in.
            _lobbyPopupsRetainToken =
              new CompositeDisposable(
                _resourceManager.GetOwnedContentManager("Popups/LobbyPopups"),
                _resourceManager.GetOwnedContentManager("Lobby"));

            var ctrller =
              await
                _controllerContext.CreateEx<ArenaController>(_authScope)
                  .WithCanvas(_rootScene)
                  .Set(c => c.UserCameFromSource = ArenaNavigationSource.Game)
                  .Set(c => c.Room = (reloadResult.Result == LoadingResult.Success ? result.Room : ArenaRoom.Default))
                  .Set(c => c.FreeSpinsCount = result.FreeSpinsCount)
                  .Set(c => c.Destination = result.Destination)
                  .Set(c => c.LoadJob = job)
                  .BuildAsync();

            RemoveAndAdd(controller, ctrller);
            FreeToken(ref _slotPopupsRetainToken);
            controller = null;

            Redirect(await ctrller.CompleteTask.ConfigureAwait(true));
          }

          else
          {
            controller = null;
            await OpenLoginAfterLoading(reloadResult);
          }
        }
      });
    }

    /// <summary>
    /// Dispatches on the runtime type of the result. A type that matches none of these branches is
    /// ignored, so the flow stops there.
    /// </summary>
    void Redirect(MachineGameController.ResultBase arenaResult)
    {
      if (arenaResult is MachineGameController.BackToArenaResult)
      {
        Process((MachineGameController.BackToArenaResult)arenaResult);
      }
      else if (arenaResult is MachineGameController.LogoutResult)
      {
        OnLogoutFromGame((MachineGameController.LogoutResult)arenaResult);
      }
      else if (arenaResult is MachineGameController.LoginResult)
      {
        Process((MachineGameController.LoginResult)arenaResult);
      }
      else if (arenaResult is MachineGameController.SwitchToGameResult)
      {
        Process((MachineGameController.SwitchToGameResult)arenaResult);
      }
    }

    /// <summary>
    /// Same dispatch for arena results. An unmatched result type opens no new screen.
    /// </summary>
    void Redirect(ArenaController.ResultBase arenaResult)
    {
      if (arenaResult is ArenaController.OpenGameResult)
      {
        Process((ArenaController.OpenGameResult)arenaResult);
      }
      else if (arenaResult is ArenaController.LogoutResult)
      {
        Process((ArenaController.LogoutResult)arenaResult);
      }
      else if (arenaResult is ArenaController.LoginResult)
      {
        Process((ArenaController.LoginResult)arenaResult);
      }
      else if (arenaResult is ArenaController.OpenRoomResult)
      {
        Process((ArenaController.OpenRoomResult)arenaResult);
      }
    }

    async void Process(ArenaController.LoginResult result)
    {
      await RunSafe(async () =>
      {
        // Re-login from the arena forces social login using the user info carried by the result.
        // The new auth scope replaces the old one only after the login controller is built.
        var authScope = StartNewScope("Authenticated");
        var lc = _loadingOverlayFactory.Show(ViewContext);
        LoginController ctrller;

        try
        {
          ctrller = await _controllerContext.CreateEx<LoginController>(authScope)
            .Set(ctrller_ =>
            {
              ctrller_.SocialNetworkUser = result.SocialNetworkUserInfo;
            })
            .Set(ctrller_ =>
            {
              ctrller_.Mode = LoginScreenMode.ForceSocialLogin;
            })
            .WithCanvas(_rootScene)
            .BuildAsync();

          RemoveController(result.Controller);
          FreeToken(ref _lobbyPopupsRetainToken);
          _authScope.Dispose();
          _authScope = authScope;

          AddController(ctrller);
        }

        finally
        {
          lc.Dispose();
        }

        Process(await ctrller.LoginResult);
      });
    }

    async void Process(ArenaController.LogoutResult result)
    {
      // Logout from the arena first clears the saved login type. It then awaits the social network
      // logout before disposing the old auth scope and releasing lobby content.
      await RunSafe(async () =>
      {
        var lc = _loadingOverlayFactory.Show(ViewContext);
        LoginController ctrller;

        try
        {
          var authScope = StartNewScope("Authenticated");
          ctrller =
            await
              _controllerContext.CreateEx<LoginController>(authScope)
                .Set(ctrller_ =>
                {
                  ctrller_.Mode = LoginScreenMode.LetUserChoose;
                })
                .WithCanvas(_rootScene)
                .BuildAsync();

          RemoveController(result.Controller);
          _appSettings.LastLoginType.Value = Shared.Common.Model.LoginMode.None;
          await this.Logout();
          _authScope.Dispose();
          _authScope = authScope;
          FreeToken(ref _lobbyPopupsRetainToken);
          AddController(ctrller);
        }

        finally
        {
          lc.Dispose();
        }

        Process(await ctrller.LoginResult);
      });
    }

    async Task Logout()
    {
      // Resolved from the root scope, so the call does not depend on the auth scope that is
      // disposed right after it.
      ISocialNetwork sn = _rootScope.Resolve<ISocialNetwork>();
      await sn.LogoutAsync();
    }

    /// <summary>
    /// process login from game
    /// </summary>
    async void Process(MachineGameController.LoginResult arenaResult)
    {
      // Both the game scope and the auth scope are replaced. The game scope is disposed first
      // because it is a child of the auth scope being disposed.
      await RunSafe(async () =>
      {
        var authScope = StartNewScope("Authenticated");
        var lc = _loadingOverlayFactory.Show(ViewContext);
        LoginController ctrller;
        try
        {
          ctrller = await _controllerContext.CreateEx<LoginController>(authScope)
            .Set(ctrller_ =>
            {
              ctrller_.SocialNetworkUser = arenaResult.SocialNetworkUserInfo;
            })
            .Set(ctrller_ =>
            {
              ctrller_.Mode = LoginScreenMode.ForceSocialLogin;
            })
            .WithCanvas(_rootScene)
            .BuildAsync();

          RemoveController(arenaResult.Controller);
          _gameScope.Dispose();
          _gameScope = null;
          _authScope.Dispose();
          _authScope = authScope;
          FreeToken(ref _slotPopupsRetainToken);
          AddController(ctrller);
        }

        finally
        {
          lc.Dispose();
        }

        Process(await ctrller.LoginResult);
      });
    }

    /// <summary>
    /// process logout from game
    /// </summary>
    async void OnLogoutFromGame(MachineGameController.LogoutResult arenaResult)
    {
      // Mirrors the arena logout, but also disposes the game scope before the auth scope and
      // releases slot popups instead of lobby popups.
      await RunSafe(async () =>
      {
        var lc = _loadingOverlayFactory.Show(ViewContext);
        LoginController ctrller;

        try
        {
          var authScope = StartNewScope("Authenticated");
          ctrller = await _controllerContext.CreateEx<LoginController>(authScope)
            .Set(ctrller_ =>
            {
              ctrller_.Mode = LoginScreenMode.LetUserChoose;
            })
            .WithCanvas(_rootScene)
            .BuildAsync();

          RemoveController(arenaResult.Controller);
          _appSettings.LastLoginType.Value = Shared.Common.Model.LoginMode.None;
          await this.Logout();
          _gameScope.Dispose();
          _gameScope = null;
          _authScope.Dispose();
          _authScope = authScope;
          FreeToken(ref _slotPopupsRetainToken);
          AddController(ctrller);
        }

        finally
        {
          lc.Dispose();
        }

        Process(await ctrller.LoginResult);
      });
    }
  }
}
