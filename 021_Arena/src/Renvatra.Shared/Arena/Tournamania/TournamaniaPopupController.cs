/*
 * Drives a popup that lists contests and the user's contest winnings history. OnInitialize blocks
 * until the popup's package request finishes and then starts both server requests. OnStart awaits
 * those requests, builds the list models and wires up timers and service events. OnStop undoes
 * that wiring. Cancelling CloseTokenSource, whether from a maintenance popup, a lost connection,
 * Cancel or OnStop, completes the controller through the callback registered in OnInitialize.
 * Tapping or long-tapping a game icon inside a contest either launches the game or offers to
 * delete its downloaded resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DynamicConfig;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Arena.Arena.Tournamania.UI;
using BRITEVEX.Machines.Tournamania.View;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Launch;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Machines.Views;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Tournamania;
using EventStreaming;
using RemoteResources;
using XLog;
using GameIconViewModel = BRITEVEX.Shared.Common.Model.GameIconViewModel;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Arena.Arena.Tournamania
{
	internal class TournamaniaPopupController : BRITEVEX.Shared.UIControllerWithResultBase<Unit>, ICommandFactoryAware, ICancallable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("TournamaniaPopupController", null);

		private readonly GameSession _gameSession;
		private readonly LoyaltyService _loyaltyService;
		private readonly AppSettings _appSettings;
		private readonly RenvatraAnalytics _analytics;
		private readonly IContestApi _contestApi;
		private readonly IDynamicConfig _dynamicConfig;
		private readonly ITournamaniaService _tournamaniaService;
		private readonly ControllerFactory _controllerContext;
		private readonly ICommandFactory _commandFactory;
		private readonly IEventStreaming _es;
		private readonly IRenvatraPlatformOptions _gamePlatformOptions;
		private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;
		private readonly GameIconViewModelBuilder _gameIconViewModelBuilder;
		private readonly NavigationStack _navigationStack;

		/// <summary>
		/// Set only when the package request in OnInitialize returns true. While it is false,
		/// OnStart shows _initializeError and completes, and OnStop does nothing.
		/// </summary>
		private bool _ready;
		private Exception _initializeError;
		private TournamaniaPopup _popup;
		private GameTimer _updateTimer;

		/// <summary>
		/// Reference timestamp for every model's Ttf: the countdown is Ttf minus the milliseconds
		/// elapsed since this moment.
		/// </summary>
		private DateTime _time;
		private SimpleListModel<object> _model;
		/// <summary>
		/// Current contest models, null until the first UpdateTournaments. Their machine icons
		/// carry this controller's click handlers, so any replacement must go through
		/// Unsubscribe/SubscribeToTournaments.
		/// </summary>
		private List<TournamentModel> _tournaments;

		private GameTimer _historyUpdateTimer;

		/// <summary>
		/// Started in OnInitialize and awaited in OnStart, so errors from either request surface in
		/// OnStart's catch blocks.
		/// </summary>
		private Task<Tuple<ContestResult[], DateTime>> _tournamentsTask;
		private Task<ContestWinningsResponse> _winningsTask;

		/// <summary>
		/// Cancelling this completes the controller, through the callback registered in
		/// OnInitialize.
		/// </summary>
		public readonly CancellationTokenSource CloseTokenSource;
		/// <summary>
		/// Chooses the tab OpenXxx call in OnStart. Any other value leaves the popup's initial tab
		/// in place.
		/// </summary>
		public TournamaniaPopup.Tab DefaultTab;

		public TournamaniaPopupController(
			GameSession gameSession,
			LoyaltyService loyaltyService,
			AppSettings appSettings,
			UIFactory uiFactory,
			RenvatraAnalytics analytics,
			IContestApi contestApi,
			IDynamicConfig dynamicConfig,
			ITournamaniaService tournamaniaService,
			IOverlayFactory loadingOverlayFactory,
			ControllerFactory controllerContext,
			IRenvatraPlatformOptions gamePlatformOptions,
			IRemoteResourceManager<int, RemoteResource> remoteResourceManager,
			GameIconViewModelBuilder gameIconViewModelBuilder,
			NavigationStack navigationStack,
			ICommandFactory commandFactory,
			IEventStreaming es)
			: base(uiFactory, loadingOverlayFactory)
		{
			_gameSession = gameSession;
			_loyaltyService = loyaltyService;
			_appSettings = appSettings;
			_analytics = analytics;
			_contestApi = contestApi;
			_dynamicConfig = dynamicConfig;
			_tournamaniaService = tournamaniaService;
			_controllerContext = controllerContext;
			_gamePlatformOptions = gamePlatformOptions;
			_remoteResourceManager = remoteResourceManager;
			_gameIconViewModelBuilder = gameIconViewModelBuilder;
			_navigationStack = navigationStack;
			_commandFactory = commandFactory;
			_es = es;

			CloseTokenSource = new CancellationTokenSource();
		}

		public ICommandFactory CommandFactory
		{
			get { return _commandFactory; }
		}

		public bool Ready
		{
			get { return _ready; }
		}

		protected override void OnInitialize()
		{
			if (!_ready)
			{
				var requestPackageCommand = _commandFactory.Get<RequestPackageCommand>();
				var requestTask = requestPackageCommand
					.For<TournamaniaPopup>()
					.Execute(CancellationToken.None);
				// WhenAny(...).Wait() blocks until the task ends without rethrowing its fault. The
				// check below then decides success.
				Task.WhenAny(requestTask).Wait();

				if (requestTask.IsCompleted && requestTask.Result)
				{
					_ready = true;
				}
				else
				{
					// On failure _popup stays null and no requests start. OnStart shows this error
					// and OnDispose relies on DisposeIfNotNull.
					_initializeError = requestPackageCommand.LastError;
					return;
				}
			}

			// Both requests run in parallel while the popup is built.
			_tournamentsTask = _contestApi.GetContestsList();
			_winningsTask = _contestApi.GetWinningsHistory();

			_popup = _uiFactory.CreateAndInitialize<TournamaniaPopup>();
			_popup.ShowPolicyPage = _gamePlatformOptions.ShowTournamentsPolicyPage;

			// The reload period comes from dynamic config in milliseconds and runs on the popup's
			// frame pulse.
			_historyUpdateTimer = new GameTimer(_dynamicConfig.Get<int>("tournamania:arena_history_recheck_ms"), _popup.FramePulse, GameTimer.TimerMode.Loop);
			_historyUpdateTimer.Elapsed += OnHistoryRefreshTimer;

			// Cancel may run several times from different paths, but a token callback fires only
			// once, so Complete runs once.
			CloseTokenSource.Token.Register(() => Complete(Unit.Nothing));

			// These waits block until both requests end and do not rethrow, so failures are
			// handled later by the awaits in OnStart.
			Task.WhenAny(_tournamentsTask).Wait();
			Task.WhenAny(_winningsTask).Wait();
		}

		/// <summary>
		/// Both the initial maintenance check in OnStart and the server's maintenance event use
		/// this handler. A false value is ignored.
		/// </summary>
		private async void ContestApiOnServerMaintenanceChanged(bool isMaintenance)
		{
			if (isMaintenance)
			{
				_appSettings.HasSeenTournamaniaMaintenancePopup = true;
				// show maintenance popup
				await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<TournamaniaGenericPopup>().AsMaintenance(AppResources.Popups_btnName_BackToLobby));
				// The controller closes only after the user dismisses the maintenance popup.
				CloseTokenSource.Cancel();
			}
		}

		/// <summary>
		/// Periodic history reload. AppException is only logged so the previous list stays on
		/// screen.
		/// </summary>
		private async void OnHistoryRefreshTimer()
		{
			try
			{
				var response = await _contestApi.GetWinningsHistory();
				UpdateHistory(response);
			}
			catch (AppException ex)
			{
				Log.Warn(LogCategory.Feature | LogCategory.Api, "Couldn't update tournamania history", ex);
			}
		}

		private void UpdateHistory(ContestWinningsResponse data)
		{
			var builder = new TournamentModelBuilder(_gameSession, _gameIconViewModelBuilder);
			// Sorts newest first by contest end time, so the most recently finished contest leads
			// the history list.
			var historyData = data.historyItems.OrderByDescending(h => h.contestEndTs).ToList();

			var items = builder.Build(historyData);

			foreach (var tournament in items)
			{
				// Each item captures its own loop variable, so a share click shares that item's
				// rank, player count and prize.
				tournament.ShareClicked += () => ShareTournament(tournament);
			}

			var model = new SimpleListModel<TournamentWinHistoryModel>(items);
			_popup.SetWinningsHistoryModel(model);
		}

		private async void ShareTournament(TournamentWinHistoryModel tournament)
		{
			await _commandFactory.Get<ShareGiftCommand>().Execute(this, new ContestWinSharing(tournament.Rank, tournament.TotalPlayers, tournament.Prize), _overlayFactory);
			// Fires after the share command's task finishes.
			tournament.FireShareClickedCallback();
		}

		private void UpdateTournaments(Tuple<ContestResult[], DateTime> data)
		{
			var builder = new TournamentModelBuilder(_gameSession, _gameIconViewModelBuilder);

			// ignore subcontests, leave only first in all duplicates.
			var ignoredTournaments = data.Item1
				.GroupBy(t => t.contestListEntity.name)
				.Where(g => g.Count() > 1)
				.SelectMany(g => g
					.OrderBy(c => c.contestListEntity.fromLevel)
					.Skip(1))
				.Select(c => c.contestListEntity.subContestId)
				.ToList();

			if (ignoredTournaments.Count > 0)
			{
				Log.Warn(LogCategory.Feature, string.Format("Ignoring tournaments {0}", string.Join(",", ignoredTournaments)));
			}

			// Old models are unsubscribed before they are replaced, so machine icons of discarded
			// models no longer reach this controller.
			UnsubscribeFromTournaments(_tournaments);
			_tournaments = builder.Build(data.Item1.Where(c => !ignoredTournaments.Contains(c.contestListEntity.subContestId)).ToList());
			SubscribeToTournaments(_tournaments);
			_time = data.Item2;

			// Forces a full rebuild because the model objects are new.
			RefreshTournaments(true);
		}

		private void RefreshTournaments(bool force)
		{
			var timers = _tournaments;

			// Milliseconds since _time. Example: with Ttf 60000 and 15000 ms elapsed, TimeToFinish
			// is 45 seconds, and once more than 60000 ms pass it turns negative.
			var now = (DateTime.Now - _time).TotalMilliseconds;
			var expired = false;

			foreach (var timer in timers)
			{
				timer.TimeToFinish = TimeSpan.FromMilliseconds(timer.Ttf - now);
				if (timer.TimeToFinish.TotalMilliseconds < 0)
				{
					expired = true;
				}
			}

			if (expired)
			{
				var expiredTournaments = timers.Where(t => t.TimeToFinish.TotalMilliseconds < 0).ToArray();
				// Expired contests are dropped from _tournaments and their handlers removed, so
				// they disappear on this rebuild.
				_tournaments = timers = timers.Except(expiredTournaments).ToList();
				UnsubscribeFromTournaments(expiredTournaments);
			}

			// The list is rebuilt only when items changed or a rebuild is forced. A tick with
			// nothing expired only invalidates the existing model.
			if (expired || force)
			{
				var my = timers.Where(t => t.My).ToList();
				// Level gating uses the user's current level on each rebuild. Locked contests are
				// listed after the unlocked ones.
				var available = timers.Where(t => !t.My && t.UnlockedFromLevel <= _gameSession.UserInfo.level).ToList();
				var unavailable = timers.Where(t => !t.My && t.UnlockedFromLevel > _gameSession.UserInfo.level).ToList();

				var finalList = new List<object>();

				if (my.Count > 0)
				{
					// The header with My set precedes the user's own contests. A single plain
					// header precedes all other contests, and each header appears only if its
					// section has items.
					finalList.Add(new TournamentHeader { My = true });
					finalList.AddRange(my);
				}

				if (available.Count > 0 || unavailable.Count > 0)
				{
					finalList.Add(new TournamentHeader());
					finalList.AddRange(available);
					finalList.AddRange(unavailable);
				}

				_model = new SimpleListModel<object>(finalList);
				_popup.SetTournamentsModel(_model);
				_popup.UpdateScroll();
			}
			else
			{
				_model.Invalidate(4);
			}
		}

		protected override async void OnStart()
		{
			// Initialization failed. The error popup is shown, then the controller completes
			// without adding the popup.
			if (!_ready)
			{
				await this.CreateAndShowPopup(() => _uiFactory.CreateRemoteErrorPopup(_initializeError));
				Complete(Unit.Nothing);
				return;
			}

			if (_contestApi.IsMaintenance)
			{
				// Shows the maintenance popup and then closes. No data is loaded and no events are
				// subscribed.
				ContestApiOnServerMaintenanceChanged(true);
				return;
			}

			_navigationStack.Register(this);

			_analytics.TrackUI("/tournamania-arena/");
			Log.Trace(LogCategory.Feature | LogCategory.Init, "Load list of tournaments");
			var noResponse = false;
			try
			{
				var tournaments = await _tournamentsTask;
				// A failure in the contest list skips this await, so the history is not read in
				// that case.
				var winningsHistory = await _winningsTask;
				UpdateTournaments(tournaments);
				UpdateHistory(winningsHistory);
			}
			catch (NoResponseException ex)
			{
				Log.Warn(LogCategory.Feature | LogCategory.Init, "No response from server", ex);
				noResponse = true;
			}
			catch (AppException ex)
			{
				Log.Warn(LogCategory.Feature | LogCategory.Init, "Tournamania Arena couldn't load properly", ex);
				// On other server errors the popup opens with empty lists. DateTime.Now as the
				// reference means no countdown starts out elapsed.
				UpdateTournaments(new Tuple<ContestResult[], DateTime>(new ContestResult[0], DateTime.Now));
				UpdateHistory(new ContestWinningsResponse { historyItems = new List<HistoryItem>() });
			}

			// The popup is added before any connection-lost popup, so that popup appears over it.
			Canvas.AddChild(_popup);

			if (noResponse)
			{
				_es.SendEvent(new ConnectionLostPopupEvent());
				await this.CreateAndShowPopup(() => _uiFactory
					.CreateAndInitialize<ConnectionLostPopup>()
					.SetLocalConnectionErrorText());
				// Closing here skips the timers and event subscriptions below. OnStop's null check
				// covers the missing _updateTimer.
				CloseTokenSource.Cancel();
			}
			else
			{
				// Ticks every second to recompute countdowns and to drop expired contests.
				_updateTimer = new GameTimer(1000, Canvas.Game, GameTimer.TimerMode.Loop);
				_updateTimer.Elapsed += OnRefreshTournaments;

				_tournamaniaService.TournamentsUpdated += UpdateTournaments;
				_tournamaniaService.TournamentWon += OnTournamentWon;

				switch (DefaultTab)
				{
					case TournamaniaPopup.Tab.History:
						_popup.OpenHistoryTab();
						break;
					case TournamaniaPopup.Tab.Information:
						_popup.OpenInfoTab();
						break;
					case TournamaniaPopup.Tab.InformationAvatarsPage:
						_popup.OpenAvatarsInfoPage();
						break;
				}

				_contestApi.ServerMaintenanceChanged += ContestApiOnServerMaintenanceChanged;
			}
		}

		/// <summary>
		/// On a win the history is reloaded from the server instead of being built from the event
		/// arguments.
		/// </summary>
		private async void OnTournamentWon(HistoryItemLight historyItem, double userBalance)
		{
			try
			{
				var response = await _contestApi.GetWinningsHistory();
				UpdateHistory(response);
			}
			catch (AppException ex)
			{
				Log.Warn(LogCategory.Feature | LogCategory.Api, "Unable to update tournamania history", ex);
			}
		}

		private void OnRefreshTournaments()
		{
			RefreshTournaments(false);
		}

		protected override void OnStop()
		{
			// Nothing was subscribed or shown when initialization failed.
			if (!_ready)
			{
				return;
			}

			_contestApi.ServerMaintenanceChanged -= ContestApiOnServerMaintenanceChanged;

			if (_updateTimer != null)
			{
				_updateTimer.Stop();
			}

			_historyUpdateTimer.Stop();

			_tournamaniaService.TournamentsUpdated -= UpdateTournaments;
			_tournamaniaService.TournamentWon -= OnTournamentWon;

			Canvas.RemoveChild(_popup);
			// Also completes the controller if it has not already completed.
			CloseTokenSource.Cancel();
			_navigationStack.Unregister(this);
		}

		protected override void OnDispose()
		{
			// Detaches handlers from whatever models remain.
			UnsubscribeFromTournaments(_tournaments);
			_popup.DisposeIfNotNull();
			ViewContext.Dispose();
		}

		private void SubscribeToTournaments(IList<TournamentModel> tournaments)
		{
			// Tolerates null because _tournaments is null before the first UpdateTournaments.
			if (tournaments != null)
			{
				foreach (var tournamentModel in tournaments)
				{
					foreach (var machine in tournamentModel.Machines)
					{
						machine.Clicked += OnGameClicked;
						machine.LongTap += OnGameLongTap;
					}
				}
			}
		}

		private void UnsubscribeFromTournaments(IList<TournamentModel> tournaments)
		{
			if (tournaments != null)
			{
				foreach (var tournamentModel in tournaments)
				{
					foreach (var machine in tournamentModel.Machines)
					{
						machine.Clicked -= OnGameClicked;
						machine.LongTap -= OnGameLongTap;
					}
				}
			}
		}

		/// <summary>
		/// Closes the popup from outside the controller by cancelling the same token the other
		/// close paths use.
		/// </summary>
		public void Cancel()
		{
			CloseTokenSource.Cancel();
		}

		private async void OnGameClicked(GameIconViewModel game)
		{
			Log.Trace(LogCategory.Feature | LogCategory.Event, $"Game {game.GameModel.GameId} clicked");
			// Hands the tapped icon to a launch controller and tags the launch as coming from this
			// popup.
			await this.CreateAndAddController<GameLaunchController>(
				_controllerContext,
				_overlayFactory,
				controller =>
				{
					controller.Game = game;
					controller.LaunchSource = GameLaunchSource.Tournamania;
				});
		}

		private async void OnGameLongTap(GameModel game)
		{
			Log.Trace(LogCategory.Feature | LogCategory.Event, $"Propose to remove game {game.GameId}");
			var unlocked = game.IsUnlocked(_gameSession.UserInfo.level, _loyaltyService.SocialStatus);

			// An unlocked embedded game can't be removed, and a popup tells the user so.
			if (game.IsEmbedded && unlocked)
			{
				await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<CannotRemoveGamePopup>().WithGame(game.Name));
				return;
			}

			// Locked, coming-soon, maintenance and never-downloaded games offer no removal and end
			// silently.
			if (!unlocked || game.IsComingSoon || game.IsMaintenance)
			{
				return;
			}

			if (!_remoteResourceManager.IsDownloaded(game.GameId))
			{
				return;
			}

			var result = await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<RemoveGamePopup>().WithGame(game.Name));

			// Resources are deleted only when the confirmation popup completes with true.
			if (result.IsCompleted && result.Result)
			{
				_remoteResourceManager.Delete(game.GameId);
			}
		}
	}
}
