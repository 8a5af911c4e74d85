/*
 * Runs the lobby's bottom panel. It builds the panel and a child BonusController, then polls every
 * 20 seconds for special-tournament bonuses and, for Facebook logins only, for gifts. Poll results
 * become the gift and bonus badge counts. Badges are recomputed when the bonus poller reports
 * data, when the gift page closes with gifts collected, and when a gifts-collected session event
 * arrives. The tournament button state is set on start and again whenever the contest API's
 * maintenance flag changes. OnInitialize must run before OnStart, because it creates Panel and
 * _bonusController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using JetBrains.Annotations;
using Core;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.Machines;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Common;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Navigation.Events;
using SYDENOR.Common.Utils.Polling;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Model.LuckySpin;
using BRITEVEX.Shared.Utils;
using XLog;

namespace BRITEVEX.Arena.Panels
{
	[UsedImplicitly]
	public class BottomPanelController : ControllerBase
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(BottomPanelController));

		private readonly ControllerFactory _controllerFactory;
		private readonly UIFactory _uiFactory;
		private readonly GameSession _gameSession;
		private readonly ISocialNetwork _socialNetwork;
		private readonly IGiftApi _giftApi;
		private readonly IContestApi _contestApi;
		private readonly IPollingService _pollingService;
		private readonly CommandFactory _commandFactory;
		private readonly RenvatraAnalytics _analytics;
		private readonly ILuckySpinBonusApi _luckySpinBonusApi;
		/// <summary>
		/// Stays null for non-Facebook sessions, so code that reads it checks for null or uses
		/// DisposeIfNotNull.
		/// </summary>
		private IPollingTask<IReadOnlyList<Coupon>> _giftPoller;
		private IPollingTask<List<UserBonus>> _bonusPoller;

		public BottomPanel Panel;

		public class Params
		{
			public readonly GameSession Session;
			public Params(GameSession session)
			{
				Session = session;
			}
		}

		private BonusController _bonusController;

		public event Action OpenTournamania = delegate { };

		public event Action<bool> FullScreenBonusVisibilityChanged = delegate { };

		public BottomPanelController(
			ISocialNetwork socialNetwork,
			IGiftApi giftApi,
			IContestApi contestApi,
			ControllerFactory controllerFactory,
			UIFactory uiFactory,
			GameSession gameSession,
			IPollingService pollingService,
			SessionEventAggregator eventAggregator,
			CommandFactory commandFactory,
			RenvatraAnalytics analytics,
			ILuckySpinBonusApi luckySpinBonusApi)
		{
			_socialNetwork = socialNetwork;
			_giftApi = giftApi;
			_contestApi = contestApi;
			_controllerFactory = controllerFactory;
			_uiFactory = uiFactory;
			_gameSession = gameSession;
			_pollingService = pollingService;
			_commandFactory = commandFactory;
			_analytics = analytics;
			_luckySpinBonusApi = luckySpinBonusApi;

			// The handler receives the controller as o instead of capturing this.
			eventAggregator.GiftsCollected.WeakSubscribe(this, (o, e) => o.OnGiftsCollected(e));
		}

		public BonusController BonusController => _bonusController;

		protected override void OnInitialize()
		{
			Panel = _uiFactory.CreateAndInitialize<BottomPanel>();
			Panel.SocialButtonClicked += OpenGifts;
			// The lambda invokes OpenTournamania at click time, so handlers added to it after
			// initialization still receive the panel's event.
			Panel.OpenTournaments += () => OpenTournamania();
			InitBonus();
		}

		private void InitBonus()
		{
			_bonusController = _controllerFactory.CreateEx<BonusController>().Build();
			// The lambda forwards each visibility change to whoever is subscribed to this
			// controller's event when the change fires.
			_bonusController.FullScreenBonusVisibilityChanged += (v => FullScreenBonusVisibilityChanged(v));
			// The child controller works on this same panel instance, so it is assigned before the
			// controller is added.
			_bonusController.Panel = Panel;
			AddController(_bonusController);
		}

		protected override void OnViewContextChanged(IViewContext viewContext)
		{
			_bonusController.SetViewContext(ViewContext);
		}

		protected override void OnStart()
		{
			Canvas.AddChild(Panel);

			if (_gameSession.LoginMode == LoginMode.Facebook)
			{
				// we will check for updates about gifts only for fb users. Because gifts can be sent only to friends.
				_giftPoller = _pollingService.CreatePollingTask(TimeSpan.FromSeconds(20), CheckGifts);
			}
			else
			{
				// Without a gift poller, the gift badge is just 1 or 0 from the lucky gift flag,
				// and the bonus count is 0 until the bonus poller reports.
				Panel.UpdateGiftCounter(_gameSession.UserInfo.IsLucyGiftReady ? 1 : 0, 0);
			}
			
			_bonusPoller = _pollingService.CreatePollingTask(TimeSpan.FromSeconds(20), CheckBonuses);
			// Each bonus poll result triggers a badge recount through OnBonusesUpdated.
			_bonusPoller.DataUpdated += OnBonusesUpdated;

			InitTournamaniaButton();
			_contestApi.ServerMaintenanceChanged += ContestApiOnServerMaintenanceChanged;
		}

		protected override void OnStop()
		{
			_contestApi.ServerMaintenanceChanged -= ContestApiOnServerMaintenanceChanged;

			// For non-Facebook sessions the gift poller was never created.
			_giftPoller.DisposeIfNotNull();
			_bonusPoller.DisposeIfNotNull();
			_bonusController.DisposeIfNotNull();
			
			Canvas.RemoveChild(Panel);
		}

		protected override void OnDispose()
		{
			Panel.SocialButtonClicked -= OpenGifts;
			Panel.Dispose();
		}

		public async void OpenGifts()
		{
			LogGiftsButtonClick();

			// The page's result decides the follow-up: a gift and bonus refresh, a free-spins
			// event, or nothing.
			var giftsOpened = await _commandFactory.Get<OpenGiftPageCommand>().Execute(this);
			if (giftsOpened.Result == OpenGiftPageCommand.Result.GiftsCollected && _gameSession.LoginMode == LoginMode.Facebook)
			{
				try
				{
					// Both requests go straight to the APIs and are started before either is
					// awaited, so they run concurrently instead of waiting for the next poll.
					var giftTask = CheckGifts(CancellationToken.None).ConfigureAwait(false);
					var bonusTask = CheckBonuses(CancellationToken.None).ConfigureAwait(false);
					var gifts = await giftTask;
					var bonuses = await bonusTask;

					CoreGiftsAndBonusesUpdate(gifts, bonuses);
				}
				catch (AppException ex)
				{
					Log.Warn(LogCategory.Feature | LogCategory.Api, "Failed to update gifts", ex);
				}
			}

			if (giftsOpened.Result == OpenGiftPageCommand.Result.OpenFreeSpins)
			{
				// Free spins granted on the gift page are passed up the controller tree as a
				// bubbling event.
				DispatchBubblingEvent(new CollectFreeSpinsEvent(giftsOpened.FreeSpinsAmount));
			}
		}

		private void LogGiftsButtonClick()
		{
			_analytics.TrackUI("/lobby/gifts");

			if (_gameSession.Promotions.IsEnabled(GamePromotion.Global_GCFE_100))
			{
				_analytics.TrackUI("/lobby/gifts/collect_all");
			}

			_analytics.LogEvent(() => new LobbyGiftsButtonClickEvent());
		}

		/// <summary>
		/// The poller data may still list items that were just collected, so the collected coupons
		/// are subtracted from it before the badges are set.
		/// </summary>
		private async void OnGiftsCollected(GiftModel[] coupons)
		{
			if (_gameSession.LoginMode == LoginMode.Facebook)
			{
				try
				{
					int giftsCounter = 0;
					int bonusesCounter = 0;
					int notCollectedGiftsCounter = 0;

					var gifts = await _giftPoller.GetData();
					var bonuses = await _bonusPoller.GetData();

					if (gifts != null)
					{
						// Only non-Ubext coupons are matched, by token. Example: gifts with tokens
						// A, B and C, and collected coupons A (gift) and B (Ubext), give the token
						// set {A}, so 2 remain. That count is shown only when the Friends
						// permission is granted.
						notCollectedGiftsCounter = gifts.Where(g => !coupons.Where(c => c.Type != CouponType.Ubext).Select(c => c.Token).Contains(g.couponToken)).Count();
						giftsCounter = _gameSession.LoginMode == LoginMode.Facebook && await _socialNetwork.HasPermission(SocialNetworkPermission.Friends)
							? notCollectedGiftsCounter
							: 0;
					}

					if (bonuses != null)
					{
						// Bonuses are matched by id against Ubext coupons only. Example: bonuses 5
						// and 6 with collected Ubext id 5 leave a count of 1.
						bonusesCounter = bonuses
							.Where(b => !coupons.Where(c => c.Type == CouponType.Ubext).Select(c => c.Id).Contains(b.bonusId)).Count();
					}
					
					// The lucky gift flag adds one to the gift badge on top of the remaining
					// friend gifts.
					Panel.UpdateGiftCounter(giftsCounter + (_gameSession.UserInfo.IsLucyGiftReady ? 1 : 0), bonusesCounter);
				}
				catch (AppException ex)
				{
					Log.Warn(LogCategory.Feature, "Unable to update gift counter badge. Possible reason: internet connection lost.", ex);
				}
			}
			else
			{
				List<UserBonus> bonuses;
				try
				{
					bonuses = await _bonusPoller.GetData();
				}
				catch (AppException ex)
				{
					Log.Warn(LogCategory.Feature, "Unable to update gift counter badge. Possible reason: internet connection lost.", ex);
					return;
				}
				if (bonuses != null)
				{
					var notCollectedBonuses = bonuses
						.Where(b => !coupons.Where(c => c.Type == CouponType.Ubext).Select(c => c.Id).Contains(b.bonusId));
					// Shrinks the list returned by GetData in place so that bonuses.Count below is
					// the number of uncollected bonuses.
					bonuses.RemoveAll(b => !notCollectedBonuses.Contains(b));
				}

				Panel.UpdateGiftCounter(_gameSession.UserInfo.IsLucyGiftReady ? 1 : 0, bonuses == null ? 0 : bonuses.Count);
			}
		}

		public void HideForFreeSpins()
		{
			Panel.HideAll();
			// After hiding everything, the special tournament and gifts elements are reset to
			// their default state.
			Panel.SpecialTournament_Default();
			Panel.SpeciaGifts_Default();
		}

		private void ContestApiOnServerMaintenanceChanged(bool b)
		{
			InitTournamaniaButton();
		}

		private void InitTournamaniaButton()
		{
			// The ribbon is hidden first and shown again only in the maintenance case.
			Panel.Ribbon_HideElement();
			// There are three states: tournaments enabled and under maintenance, enabled and
			// available, or disabled.
			if (_gameSession.IsFeatureEnabled(GameFeature.Tournaments))
			{
				if (_contestApi.IsMaintenance)
				{
					Panel.Ribbon_ShowElement();
					Panel.Shining_ShowOneAnimation();
					Panel.LeftBtn_ShowUnderMaintenance();
				}
				else
				{
					Panel.Shining_ShowTwoAnimations();
					Panel.LeftBtn_Up();
				}
			}
			else
			{
				Panel.Shining_ShowOneAnimation();
				Panel.LeftBtn_Dis();
			}
		}

		private async void OnBonusesUpdated()
		{
			// A poller that was never created leaves its value null, which
			// CoreGiftsAndBonusesUpdate counts as zero.
			IReadOnlyList<Coupon> gifts = null;
			if (_giftPoller != null)
			{
				gifts = await _giftPoller.GetData();
			}

			List<UserBonus> bonuses = null;
			if (_bonusPoller != null)
			{
				bonuses = await _bonusPoller.GetData();
			}

			CoreGiftsAndBonusesUpdate(gifts, bonuses);
		}

		private async void CoreGiftsAndBonusesUpdate(IReadOnlyList<Coupon> gifts, List<UserBonus> bonuses)
		{
			// The lucky gift flag is the base of the gift count for every login mode.
			var coreGiftsCount = _gameSession.UserInfo.IsLucyGiftReady ? 1 : 0;
			
			try
			{
				// Friend gifts are counted only for Facebook logins with the Friends permission.
				// HasPermission is awaited inside the try, so its AppException is logged instead
				// of thrown.
				if (gifts != null && _gameSession.LoginMode == LoginMode.Facebook && await _socialNetwork.HasPermission(SocialNetworkPermission.Friends))
				{
					coreGiftsCount += gifts.Count;
				}

				Panel.UpdateGiftCounter(coreGiftsCount, bonuses == null ? 0 : bonuses.Count);
			}
			catch (AppException ex)
			{
				Log.Warn(LogCategory.Feature, "Failed to update gift counter badge", ex);
			}
		}

		private async Task<IReadOnlyList<Coupon>> CheckGifts(CancellationToken arg)
		{
			Log.Debug(LogCategory.Feature | LogCategory.Api, "Retrieving gifts...");
			var gifts = await _giftApi.GetGifts();

			// Only the response's Data is returned, and the cancellation token is not used.
			return gifts.Data;
		}

		private async Task<List<UserBonus>> CheckBonuses(CancellationToken arg)
		{
			var bonuses = await _luckySpinBonusApi.GetUserBonuses();
			
			// Only the two special-tournament entry types are kept, so the bonus badge counts
			// nothing else.
			return bonuses
				.Where(ub => ub.userBonusType == UserBonusType.SpecialTournamentEntry || ub.userBonusType == UserBonusType.FullScreenSpecialTournamentEntry)
				.ToList();
		}
	}
}
