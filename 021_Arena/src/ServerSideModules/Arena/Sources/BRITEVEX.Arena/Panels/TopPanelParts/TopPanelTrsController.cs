/*
 * Drives the top-panel total-rewards indicator from the TRS and loyalty services. OnStart hooks
 * loyalty events. When TRS is enabled it also wires the status click and applies the social view
 * with a combined maintenance flag; otherwise it applies the inactive view. Either way, the
 * indicator is then hidden if either of two segment features is on. Loyalty updates recompute
 * unlocked games by user level and refresh the view. Status changes and TRS initialization hop to
 * the game thread and run the tier-up widget command if the controller is still alive. OnStop
 * removes the handlers that OnStart added.
 */
namespace BRITEVEX.Arena.Panels.TopPanelParts
{
	using Evtero;
	using SYDENOR.Common.Controllers.Infra;
	using SYDENOR.Common.UI;
	using SYDENOR.Common.View;
	using BRITEVEX.Analytics;
	using BRITEVEX.Analytics.EventStreaming;
	using BRITEVEX.AutofacExtensions.Controllers;
	using BRITEVEX.AutofacExtensions.Factories;
	using BRITEVEX.CommonViews.Popups;
	using BRITEVEX.Contracts.UserInfo;
	using BRITEVEX.Games.API.Games;
	using SM.Segmentation.API;
	using BRITEVEX.Shared.TotalRewardsSocial;
	using BRITEVEX.Trs.API.Contracts.Service;
	using System;
	using Evtero.Threading;

	public class TopPanelTrsController : ControllerBase
	{
		private readonly UI.TopPanelViews.ITotalRewardsView _panel;
		private readonly Game _game;
		private readonly ITrsService _trsService;
		private readonly ILoyaltyService _loyaltyService;
		private readonly ICommandFactory _commandFactory;
		private readonly IUIFactory _uiFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly RenvatraAnalytics _analytics;
		private readonly IGamesProvider _gamesProvider;
		private readonly IUserInfoProvider _userInfoProvider;
		private readonly IFeatureProvider _featureProvider;

		public TopPanelTrsController(UI.TopPanelViews.ITotalRewardsView panel, Game game, ITrsService trsService, ILoyaltyService loyaltyService, ICommandFactory commandFactory, IUIFactory uiFactory, IOverlayFactory overlayFactory, RenvatraAnalytics analytics, IGamesProvider gamesProvider, IUserInfoProvider userInfoProvider, IFeatureProvider featureProvider)
		{
			_panel = panel;
			_game = game;
			_trsService = trsService;
			_loyaltyService = loyaltyService;
			_commandFactory = commandFactory;
			_uiFactory = uiFactory;
			_overlayFactory = overlayFactory;
			_analytics = analytics;
			_gamesProvider = gamesProvider;
			_userInfoProvider = userInfoProvider;
			_featureProvider = featureProvider;
		}

		public override bool HasFastInitialization => true;

		protected override void OnInitialize()
		{
		}

		private void CheckShowTrsButton()
		{
			// Either feature alone is enough to hide the indicator.
			if (_featureProvider.IsSegmentIdEnabled(GameFeature.TrsButtonIsHidden) || _featureProvider.IsSegmentIdEnabled(GameFeature.LoyaltyButtonIsHidden))
			{
				_panel.HideTopPanelRewardsIndication();
			}
		}

		protected override void OnStart()
		{
			_loyaltyService.StatusChanged += OnLoyaltyServiceStatusChanged;
			_loyaltyService.Updated += OnLoyaltyServiceUpdated;

			if (_trsService.Enabled)
			{
				_panel.StatusClicked += OnStatusClicked;
				// Maintenance is shown if either the loyalty or the TRS service reports it.
				_panel.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, _loyaltyService.IsMaintenance || _trsService.IsMaintenance);

				// If TRS already finished initializing, the tier-up check runs now; otherwise it
				// waits for the event, so the check is not missed either way.
				if (_trsService.Initialized)
				{
					OnOneRewardInitialized();
				}
				else
				{
					_trsService.OneRewardInitialized += OnOneRewardInitialized;
				}
			}
			else
			{
				_panel.ApplyTotalRewardsSocailInactiveView();
			}

			CheckShowTrsButton();
		}

		protected override void OnStop()
		{
			_loyaltyService.StatusChanged -= OnLoyaltyServiceStatusChanged;
			_loyaltyService.Updated -= OnLoyaltyServiceUpdated;

			// Mirrors the enabled branch of OnStart. OneRewardInitialized is removed even when
			// OnStart ran the check directly instead of subscribing.
			if (_trsService.Enabled)
			{
				_panel.StatusClicked -= OnStatusClicked;
				_trsService.OneRewardInitialized -= OnOneRewardInitialized;
			}
		}

		protected override void OnDispose()
		{
		}

		private void OnLoyaltyServiceUpdated()
		{
			// Unlocked games are recomputed from the current user level before the TRS view is
			// refreshed.
			_gamesProvider.GamesRepository.UpdateUnlockedGames(_userInfoProvider.UserLevel);

			OnLoyaltyServiceUpdatedForTrs();
		}

		/// <summary>
		/// Old and new status are not used; any status change triggers the tier-up check.
		/// </summary>
		private void OnLoyaltyServiceStatusChanged(Trs.API.Model.Loyalty.LoyaltyStatus oldStatus, Trs.API.Model.Loyalty.LoyaltyStatus newStatus)
		{
			OnLoyaltyServiceStatusChangedForTrs();
		}

		/// <summary>
		/// async void event handler: logs the widget-load analytics event first, then shows a
		/// maintenance popup or opens the widget.
		/// </summary>
		private async void OnStatusClicked()
		{
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.Event("TRS_WIDGET_LOAD"));

			// The same combined maintenance test as the view, so a click during maintenance never
			// runs the widget command.
			if (_loyaltyService.IsMaintenance || _trsService.IsMaintenance)
			{
				await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>());
			}
			else
			{
				await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(this);
			}
		}

		private void OnLoyaltyServiceUpdatedForTrs()
		{
			if (_trsService.Enabled)
			{
				_panel.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, _loyaltyService.IsMaintenance || _trsService.IsMaintenance);
			}
		}

		private async void OnLoyaltyServiceStatusChangedForTrs()
		{
			// Switches to the game thread first; the controller may have stopped while awaiting,
			// hence the IsControllerAlive check.
			await _game.GameThreadEnvironment.ToThis();

			if (IsControllerAlive)
			{
				await _commandFactory.Get<OpenOneRewardWidgetIfTierUpCommand>().Execute(this, true);
			}
		}

		private async void OnOneRewardInitialized()
		{
			// Same thread hop and liveness check as the status-change handler, since the
			// initialization event may fire from elsewhere.
			await _game.GameThreadEnvironment.ToThis();

			if (IsControllerAlive)
			{
				await _commandFactory.Get<OpenOneRewardWidgetIfTierUpCommand>().Execute(this, true);
			}
		}
	}
}
