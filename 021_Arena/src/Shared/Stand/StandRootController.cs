/*
 * Runs the app's top-level screen flow as a chain of controllers built on one shared root scene
 * object: splash, then login, then load, then game. Each step awaits its controller's result, and
 * the result picks the next step. Every login path feeds back into the load step. Autofac lifetime
 * scopes follow the session: an "Authenticated" scope nested in the root scope, and a "Game" scope
 * nested in that. Both are rebuilt and swapped in on re-login or game reopen. Once started, a long
 * tap near the top-left corner opens a service popup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using Evtero.Input;
using Evtero.Scene;
using SYDENOR.Common;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Resources;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Dev;
using BRITEVEX.Arena.Game;
using BRITEVEX.Arena.Init;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.Login;
using BRITEVEX.Login.API.Model;
using BRITEVEX.Arena.Login.Anonymous;
using BRITEVEX.Arena.Login.IOS;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Settings;
using StandMode = BRITEVEX.Shared.StandMode;

namespace BRITEVEX.Arena.Stand
{
	[SuppressMessage("ReSharper", "ObjectCreationAsStatement")]
	public class StandRootController : RootController
	{
		private readonly RenvatraGame _game;
		private readonly ControllerFactory _controllerContext;
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly AppSettings _appSettings;
		private readonly ViewContext.Factory _viewContextFactory;
		/// <summary>
		/// Every controller here is built onto this scene via WithCanvas; it is attached to Canvas
		/// on start and detached on stop.
		/// </summary>
		private SceneObject _rootScene;
		/// <summary>
		/// Held only for the splash step and set to null once the login controller replaces it.
		/// </summary>
		private InitializeController _initializeController;

		/// <summary>
		/// Parent of every "Authenticated" scope begun here, and the scope the social network is
		/// resolved from for logout.
		/// </summary>
		private ILifetimeScope _rootScope;
		// 'Authenticated' scope.
		private ILifetimeScope _authScope;
		// 'Game' scope. Only exists when there are games running.
		private ILifetimeScope _gameScope;
		public StandRootController(
				RenvatraGame game,
				ILifetimeScope rootScope,
				ControllerFactory controllerContext,
				IOverlayFactory loadingOverlayFactory,
				AppSettings appSettings,
				ViewContext.Factory viewContextFactory,
				ResourceManager resourceManager) :
		base(game, rootScope, controllerContext, loadingOverlayFactory,
				 appSettings, viewContextFactory, resourceManager)
		{
			_game = game;
			_rootScope = rootScope;
			_controllerContext = controllerContext;
			_loadingOverlayFactory = loadingOverlayFactory;
			_appSettings = appSettings;
			_viewContextFactory = viewContextFactory;
		}

		/// <summary>
		/// Builds the scene, view context and initialize controller without adding the controller;
		/// OnStart adds it through ShowSplash.
		/// </summary>
		protected override void OnInitialize()
		{
			_rootScene = new SceneObject(_game) { Id = "RootControllerScene" };

			ViewContext = _viewContextFactory(_rootScene);

			_initializeController = _controllerContext.CreateEx<InitializeController>(null)
			.WithCanvas(_rootScene)
			.Build();
		}

		protected override void OnStart()
		{
			Canvas.AddChild(_rootScene);

			ShowSplash();

			StartListeningToDebug();
		}

		protected override void OnStop()
		{
			Canvas.RemoveChild(_rootScene);
		}

		protected override void OnDispose()
		{
			_rootScene.Dispose();
			ViewContext.Dispose();
		}

		/// <summary>
		/// Adds the initialize controller, waits for its splash result and hands it to the splash
		/// overload of Process.
		/// </summary>
		private async void ShowSplash()
		{
			AddController(_initializeController);

			var result = await _initializeController.Result;

			Process(result);
		}

		private void StartListeningToDebug()
		{
			var touchGestures = new GesturesGroup(_game.Platform.GameThreadEnvironment.SynchronizationContext)
			{
				TouchPanel = _game.Platform.TouchPanel
			};

			touchGestures.LongTap.Retain();
			touchGestures.LongTap.Listener.LongTap += TouchPanelOnLongTap;
		}

		private async void TouchPanelOnLongTap(Touch touch)
		{
			// Integer division marks the top-left quarter region: on a 1024x768 mode the limits
			// are 256 and 192, so a tap at (100,100) opens the popup while (300,100) does not.
			if (touch.Location.X < _game.Platform.DefaultGraphicsAdapter.CurrentDisplayMode.Width/4 &&
					touch.Location.Y < _game.Platform.DefaultGraphicsAdapter.CurrentDisplayMode.Height/4)
			{
				await this.CreateAndAddController<ServicePopupController, Unit>(_controllerContext, _loadingOverlayFactory);
			}
		}

		/// <summary>
		/// Registers the scope as both ILifetimeScope and IComponentContext in its own registry, so
		/// components resolved from it receive this nested scope rather than the root.
		/// </summary>
		private void AddSelfToSelf(ILifetimeScope authScope)
		{
			// Add self to scope for derived.
			var builder = new ContainerBuilder();
			builder.RegisterInstance(authScope).As<ILifetimeScope>().As<IComponentContext>();
			builder.Update(authScope.ComponentRegistry);
		}

		/// <summary>
		/// Splash step: the first Authenticated scope is stored directly, since there is no earlier
		/// one to dispose.
		/// </summary>
		private async void Process(InitializeController.SplashResult result)
		{
			_authScope = _rootScope.BeginLifetimeScope("Authenticated");

			AddSelfToSelf(_authScope);

			var loginController =
				await
					_controllerContext.CreateEx<LoginController>(_authScope)
														.WithCanvas(_rootScene)
														.BuildAsync();

			// Swaps the controller carried in the splash result for the login controller.
			RemoveAndAdd(result.Controller, loginController);

			_initializeController = null;

			var loginResult = await loginController.LoginResult;

			Process(loginResult);
		}

		/// <summary>
		/// Login-to-load step, reached from the splash path and from every re-login path; the
		/// overlay covers only building and swapping, and is closed before the load result is
		/// awaited.
		/// </summary>
		private async void Process(LoginController.Result result)
		{
			LoadController loadController;

			using (_loadingOverlayFactory.Show(ViewContext))
			{
				loadController =
					await
						_controllerContext.CreateEx<LoadController>(_authScope)
															.WithCanvas(_rootScene)
															.BuildAsync();

				RemoveAndAdd(result.Controller, loadController);
			}

			var loadResult = await loadController.Result;

			ProcessLoad(loadResult);
		}

		private async void ProcessLoad(LoadResult result)
		{
			// Only LoadingResult.Ok opens the game; any other value goes back to a login screen.
			if (result.Result == LoadingResult.Ok)
			{
				OpenGame(result);
			}
			else
			{
				await OpenLoginAfterLoading(result);
			}
		}

		/// <summary>
		/// Each call begins a fresh Game scope under the current auth scope and builds the game
		/// with contest id -1. The previous game scope is disposed only after the new controller is
		/// built and the old one removed.
		/// </summary>
		private async void OpenGame(ControllerResultBase result)
		{
			var gameScope = _authScope.BeginLifetimeScope("Game");

			AddSelfToSelf(gameScope);

			MachineGameController gameController;

			using (_loadingOverlayFactory.Show(ViewContext))
			{
				// HACK: Get game.
				var gameSession = _authScope.Resolve<GameSession>();
				var game = gameSession.Games.GetById(StandMode.GameId);

				gameController =
					await
						_controllerContext.CreateEx<MachineGameController>(gameScope)
															.Set(_ => _.GameInfo = game)
															.Set(c => c.ContestId = -1)
															.WithCanvas(_rootScene)
															.BuildAsync();

				RemoveController(result.Controller);

				// Null on the first game open.
				if (_gameScope != null)
				{
					_gameScope.Dispose();
				}

				_gameScope = gameScope;

				AddController(gameController);
			}

			var gameResult = await gameController.GameResult;

			Redirect(gameResult);
		}

		/// <summary>
		/// An UnknownError load result forces social login, and any other failure lets the user
		/// choose. The new auth scope is ready before the old one is disposed, and the game scope
		/// is left unchanged.
		/// </summary>
		private async Task OpenLoginAfterLoading(LoadResult result)
		{
			var authScope = _rootScope.BeginLifetimeScope("Authenticated");

			AddSelfToSelf(authScope);

			LoginController loginController;

			using (_loadingOverlayFactory.Show(ViewContext))
			{
				loginController = await
					_controllerContext.CreateEx<LoginController>(authScope)
														.Set(c => c.Mode = result.Result == LoadingResult.UnknownError
															? LoginScreenMode.ForceSocialLogin : LoginScreenMode.LetUserChoose)
														.WithCanvas(_rootScene)
														.BuildAsync();

				RemoveController(result.Controller);

				// Kill old scopes.
				_authScope.Dispose();
				_authScope = authScope;

				AddController(loginController);
			}

			var loginResult = await loginController.LoginResult;

			Process(loginResult); // LOOP.
		}

		/// <summary>
		/// BackToArena and SwitchToGame both reopen a game through OpenGame; a result of any other
		/// type falls through with no action.
		/// </summary>
		private void Redirect(MachineGameController.ResultBase arenaResult)
		{
			if (arenaResult is MachineGameController.BackToArenaResult)
			{
				OpenGame(arenaResult);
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
				OpenGame(arenaResult);
			}
		}

		private async Task Logout()
		{
			var socialNetwork = _rootScope.Resolve<ISocialNetwork>();
			await socialNetwork.LogoutAsync();
		}

		/// <summary>
		/// Re-login requested by the game: the new login controller gets the game's social network
		/// user and forced social login. Both the game scope and the old auth scope are then
		/// disposed, in that order.
		/// </summary>
		private async void Process(MachineGameController.LoginResult arenaResult)
		{
			var authScope = _rootScope.BeginLifetimeScope("Authenticated");

			AddSelfToSelf(authScope);

			LoginController loginController;

			using (_loadingOverlayFactory.Show(ViewContext))
			{
				loginController = await
					_controllerContext.CreateEx<LoginController>(authScope)
														.Set(
															ctrller => ctrller.SocialNetworkUser = arenaResult.SocialNetworkUserInfo)
														.Set(ctrller => ctrller.Mode = LoginScreenMode.ForceSocialLogin)
														.WithCanvas(_rootScene)
														.BuildAsync();

				RemoveController(arenaResult.Controller);

				// Kill child session.
				_gameScope.Dispose();
				_gameScope = null;

				// Kill old scopes.
				_authScope.Dispose();
				_authScope = authScope;

				AddController(loginController);
			}

			var loginResult = await loginController.LoginResult;

			Process(loginResult); // LOOP.
		}

		/// <summary>
		/// Logout from the game: clears the saved login type first, then awaits the social network
		/// logout, and only then builds a fresh auth scope with a login screen that lets the user
		/// choose.
		/// </summary>
		private async void OnLogoutFromGame(MachineGameController.LogoutResult arenaResult)
		{
			LoginController loginController;

			using (_loadingOverlayFactory.Show(ViewContext))
			{
				// No auto-login.
				_appSettings.LastLoginType.Value = LoginMode.None;

				await Logout();

				var authScope = _rootScope.BeginLifetimeScope("Authenticated");

				AddSelfToSelf(authScope);

				// Change the current login mode to allow choice manually later.
				loginController = await _controllerContext.CreateEx<LoginController>(authScope)
					.Set(ctrller => ctrller.Mode = LoginScreenMode.LetUserChoose)
					.WithCanvas(_rootScene).BuildAsync();

				// Old scopes are disposed only after the new login controller is built, so the
				// game's services stay live while it builds.
				RemoveController(arenaResult.Controller);

				// Kill child scope.
				_gameScope.Dispose();
				_gameScope = null;

				// Dispose of previous login session.
				_authScope.Dispose();
				_authScope = authScope;

				AddController(loginController);
			}

			var loginResult = await loginController.LoginResult;

			Process(loginResult); // LOOP.
		}
	}
}
