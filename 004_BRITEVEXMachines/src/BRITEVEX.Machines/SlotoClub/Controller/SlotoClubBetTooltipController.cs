/*
 * Decides when to show the Sloto Club bet tooltip and which variant. On start it loads the tooltip
 * assets and adds the view to the canvas. Unless the onboarding tutorial is available, it then
 * hooks bet and HMB tracker events and tries the not-eligible tooltip right away; if the tutorial
 * is available, the hooks are added only when that tutorial completes. The total bet compared
 * against the minimum eligible bet comes from the BetInfoUpdated event, not from the bet manager.
 * A filter event switches showing off for the rest of the controller's life. A shown tooltip is
 * hidden by the next touch or by its own timer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using ContentSystem.Scenes;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using Evtero.Input;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Session;
using BRITEVEX.EventBusExtensions.BetInfo;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.SlotoClub.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.RemoteResourcesExtensions.Assets.Extensions;
using BRITEVEX.Tutorial.Api.Command;
using XLog;

namespace BRITEVEX.Machines.SlotoClub.Controller
{
	public class SlotoClubBetTooltipController : UIControllerBase
	{
		private readonly IBetManager _betManager;

		private readonly IRemoteAssetsHandler _assetsHandler;

		private readonly ISlotoClubModelRepositoryProvider _slotoClubModelRepositoryProvider;

		private readonly MachineGamerSettings _machineGamerSettings;

		private readonly Game _game;

		private readonly IHmbTracker _hmbTracker;

		private readonly ICommandFactory _commandFactory;

		private readonly IEventBusService _eventBusService;

		private SlotoClubBetTooltip _tooltip;

		private bool _minIsShown;

		private bool _maxIsShown;

		private HmbState _hmbTrackerState;

		private IDisposable _completeTutorialSubscription;

		private double _currentTotalBet;

		private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

		private bool _isActive = true;

		private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubBetTooltipController");

		public override bool HasFastInitialization => true;

		public SlotoClubBetTooltipController(UIFactory uiFactory, IOverlayFactory overlayFactory, IRemoteAssetsHandler assetsHandler, IBetManager betManager, ISlotoClubModelRepositoryProvider slotoClubModelRepositoryProvider, MachineGamerSettings machineGamerSettings, Game game, IHmbTracker hmbTracker, ICommandFactory commandFactory, IEventBusService eventBusService)
			: base(uiFactory, overlayFactory)
		{
			_assetsHandler = assetsHandler;
			_betManager = betManager;
			_slotoClubModelRepositoryProvider = slotoClubModelRepositoryProvider;
			_machineGamerSettings = machineGamerSettings;
			_game = game;
			_hmbTracker = hmbTracker;
			_commandFactory = commandFactory;
			_eventBusService = eventBusService;
			// Seeded from the tracker so CanBeShown works before the first HmbStateUpdated event.
			_hmbTrackerState = _hmbTracker.StateHmb;
		}

		protected override void OnInitialize()
		{
			_subscriptions.Add(_eventBusService.Subscribe<DefaultTotalBetDto>("SM.Machines:MachinesActivity", "BetInfoUpdated", ReceiveCurrentTotalBet, null));
			_subscriptions.Add(_eventBusService.SubscribeSimple("SM.Machines:MachinesActivity", "OnSlotoClubBetTooltipFilter", DeactivateTooltipShowing));
		}

		private void ReceiveCurrentTotalBet(DefaultTotalBetDto dto)
		{
			_currentTotalBet = dto.GetFullTotalBet();
		}

		protected override async void OnStart()
		{
			if (_slotoClubModelRepositoryProvider.IsEmpty)
			{
				return;
			}
			bool assetsLoaded = await _assetsHandler.RequestAndWait("sloto_club_tooltips", base.StopToken);
			// The controller may have stopped while assets loaded; nothing is added after that.
			if (!base.IsControllerAlive)
			{
				return;
			}
			if (assetsLoaded)
			{
				AddTooltip();
				bool tutorialEnabled = await IsOnBoardingTutorialEnabled();
				if (base.IsControllerAlive && !tutorialEnabled)
				{
					AddBetListeners();
					ShowNotEligibleTooltip();
				}
			}
			else
			{
				Log.Error(LogCategory.Feature | LogCategory.Resources, "Sloto Club Bet tooltips assets wasn't loaded");
			}
		}

		private async Task<bool> IsOnBoardingTutorialEnabled()
		{
			bool tutorialAvailable = await _commandFactory.Get<IIsTutorialAvailableCommand>().Execute("OnBoardingProgress");
			if (base.IsControllerAlive && tutorialAvailable)
			{
				// The filter passes only completions of the onboarding tutorial to the handler.
				_completeTutorialSubscription = _eventBusService.Subscribe<string>("SM.Tutorial", "TutorialCompleted", OnBardingTutorialCompleted, (string type) => type == "OnBoardingProgress");
			}
			return tutorialAvailable;
		}

		private void OnBardingTutorialCompleted(string type)
		{
			_completeTutorialSubscription.DisposeIfNotNull();
			AddBetListeners();
		}

		private void AddBetListeners()
		{
			_betManager.TotalBetChanged += OnTotalBetChanged;
			_hmbTracker.HmbStateUpdated += OnHmbStateUpdated;
		}

		private void RemoveBetListeners()
		{
			_betManager.TotalBetChanged -= OnTotalBetChanged;
			_hmbTracker.HmbStateUpdated -= OnHmbStateUpdated;
		}

		private void OnHmbStateUpdated(HmbState previousState, HmbState currentState)
		{
			_hmbTrackerState = currentState;
			ShowNotEligibleTooltip();
		}

		private void AddTooltip()
		{
			if (_tooltip == null)
			{
				_tooltip = base.UIFactory.CreateAndInitialize<SlotoClubBetTooltip>();
			}
			base.Canvas.AddChild(_tooltip);
		}

		private void ShowNotEligibleTooltip()
		{
			// Shown only when the HMB state is Completed or Off and showing has not been
			// deactivated.
			if (!CanBeShown || !_isActive)
			{
				return;
			}
			// The last-shown time is stored as ticks, and 864000000000 ticks of 100 ns equal 24
			// hours. So on this path the not-eligible tooltip shows at most once a day, and only
			// while the bet is below the minimum.
			long ticksSinceShown = DateTime.UtcNow.Ticks - (long)_machineGamerSettings.SlotoClubBetTooltipShowedDate;
			double minEligibleBet = _slotoClubModelRepositoryProvider.MinEligibleBet;
			if (_currentTotalBet < minEligibleBet && ticksSinceShown >= 864000000000L)
			{
				_tooltip.ShowNotEligibleTooltip(minEligibleBet);
				// Recorded after showing, so a later call within the same 24 hours is refused.
				_machineGamerSettings.SlotoClubBetTooltipShowedDate.Value = DateTime.UtcNow.Ticks;
				_game.Platform.TouchPanel.Down += TouchPanelOnDown;
			}
		}

		private bool CanBeShown => _hmbTrackerState == HmbState.Completed || _hmbTrackerState == HmbState.Off;

		private void RemoveTooltip()
		{
			if (_tooltip != null)
			{
				_tooltip.Hide();
				base.Canvas.RemoveChild(_tooltip);
			}
		}

		private void OnTotalBetChanged()
		{
			if (!_isActive)
			{
				return;
			}
			double minEligibleBet = _slotoClubModelRepositoryProvider.MinEligibleBet;
			// Equality counts as eligible. The two flags stop the same variant from repeating
			// until the bet crosses the threshold: with a minimum of 1000, a bet of 500 shows
			// not-eligible, 800 then returns early, and 1200 switches to eligible.
			if (_currentTotalBet >= minEligibleBet)
			{
				if (_maxIsShown)
				{
					return;
				}
				_tooltip.ShowEligibleTooltip();
				_maxIsShown = true;
				_minIsShown = false;
			}
			else
			{
				if (_minIsShown)
				{
					return;
				}
				_tooltip.ShowNotEligibleTooltip(minEligibleBet);
				_maxIsShown = false;
				_minIsShown = true;
			}
			// Each shown tooltip arms a one-time touch handler that hides it and then unsubscribes
			// itself.
			_game.Platform.TouchPanel.Down += TouchPanelOnDown;
		}

		private void TouchPanelOnDown(Touch touch)
		{
			_tooltip.Hide();
			_game.Platform.TouchPanel.Down -= TouchPanelOnDown;
		}

		private void DeactivateTooltipShowing()
		{
			// Disposing the subscriptions also stops BetInfoUpdated, so _currentTotalBet no longer
			// changes; the bet listeners stay attached but return early on _isActive.
			_isActive = false;
			_subscriptions.DisposeAll();
		}

		protected override void OnStop()
		{
			// Unhooks every event source before removing the view; RemoveTooltip hides it first,
			// which also stops the auto-hide timer.
			_completeTutorialSubscription.DisposeIfNotNull();
			RemoveBetListeners();
			_game.Platform.TouchPanel.Down -= TouchPanelOnDown;
			RemoveTooltip();
		}

		protected override void OnDispose()
		{
			// Disposal releases the event bus subscriptions and destroys the view; removal from
			// the canvas happens in OnStop.
			_subscriptions.DisposeAll();
			_tooltip?.Destroy();
		}
	}
}
