/*
 * Controls the rewards icon in the bottom panel. It shows the player's loyalty status and first
 * name, or an inactive view when the rewards service is disabled or either the loyalty or the
 * rewards service is in maintenance. OnInitialize creates the view and a child promotions
 * controller bound to it. OnStart chooses the view state, subscribes to status changes only when
 * the service is enabled, and dispatches the icon as available in both cases. A click logs an
 * analytics event, then opens either a maintenance popup or the rewards widget.
 */
using DynamicConfig;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.RewardedVideos.API;
using BRITEVEX.RewardedVideos.API.EventBus.CommandProxy;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.CommonViews.Popups;
using SYDENOR.Common;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using EventBus;
using EventBus.Events.Data;
using Evtero.Ext;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class TelraniaRewardsIconController : BottomIconControllerBase
    {
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        private readonly ILoyaltyService _loyaltyService;
        private readonly ITrsService _trsService;
        private readonly ICommandFactory _commandFactory;
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly UIFactory _uiFactory;
        private readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// Created in OnInitialize and shared with the child promotions controller, so OnStart and
        /// the click path rely on it existing.
        /// </summary>
        protected TelraniaRewardsIconView TelraniaRewardsIconView;

        public TelraniaRewardsIconController(
            ISocialNetworkProfileProvider socialNetworkProfileProvider,
            ILoyaltyService loyaltyService, ITrsService trsService,
            ICommandFactory commandFactory, IControllerFactory controllerFactory,
            IOverlayFactory overlayFactory, UIFactory uiFactory,
            RenvatraAnalytics analytics)
            :
                base(FeatureIcon.TelraniaRewards, analytics)
        {
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _loyaltyService = loyaltyService;
            _trsService = trsService;
            _commandFactory = commandFactory;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _analytics = analytics;
        }

        protected override void OnInitialize()
        {
            TelraniaRewardsIconView = _uiFactory.CreateAndInitialize<TelraniaRewardsIconView>();
            // The promotions controller receives this icon view as its
            // ITelraniaRewardsPromotionsView along with the parent's ViewContext. AddController
            // then registers it as a child of this controller.
            var trsController =
                _controllerFactory
                    .CreateEx<TrsPromotionsInBottomPanelController,
                        ITelraniaRewardsPromotionsView>(TelraniaRewardsIconView)
                    .WithContext(ViewContext)
                    .Build();
            AddController(trsController);
        }

        protected override void OnStart()
        {
            TelraniaRewardsIconView.SetTouchHook(PropertyHolder.Get<TouchHook>());
            // When the service is disabled, no events are subscribed and no click handler is
            // attached. The icon stays inactive and ignores taps, yet it is still dispatched as
            // available below.
            if (_trsService.Enabled)
            {
                PrepareIcon();
            }
            else
            {
                SetTrsIconDisableView();
            }

            DispatchFeatureAvailable(this, TelraniaRewardsIconView);
        }

        private void PrepareIcon()
        {
            // The view state is applied once immediately, then re-applied on every maintenance
            // status change and every loyalty update.
            SetTrsIconView();
            _trsService.OneRewardMaintenanceStatusChanged += SetTrsIconView;
            _loyaltyService.Updated += SetTrsIconView;
            TelraniaRewardsIconView.TrsIconClicked += OnIconClick;
        }

        private void SetTrsIconView()
        {
            // Maintenance in either service shows the inactive view instead of the status.
            if (_loyaltyService.IsMaintenance || _trsService.IsMaintenance)
            {
                SetTrsIconDisableView();
            }
            else
            {
                TelraniaRewardsIconView.SetTotalRewardsStatusView(_loyaltyService.SocialStatus,
                    _socialNetworkProfileProvider.FirstName);
            }
        }

        private void SetTrsIconDisableView()
        {
            TelraniaRewardsIconView.SetTotalRewardsInactiveView();
        }

        protected override async void DoIconAction()
        {
            // The event is logged before the maintenance check, so it is recorded for both
            // outcomes.
            _analytics.LogEvent(ES.Event("TRS_WIDGET_LOAD"));
            // The same maintenance check as SetTrsIconView, repeated at click time because the
            // status may have changed since the view was last set.
            if (_loyaltyService.IsMaintenance || _trsService.IsMaintenance)
            {
                await this.CreateAndShowPopup(
                    _overlayFactory, () => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>());
            }
            else
            {
                await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(this, null, string.Empty);
            }
        }

        protected override void OnStop()
        {
            // Removing handlers that PrepareIcon never added does nothing in C#, so this is also
            // correct when the service was disabled at start.
            _loyaltyService.Updated -= SetTrsIconView;
            _trsService.OneRewardMaintenanceStatusChanged -= SetTrsIconView;
            TelraniaRewardsIconView.TrsIconClicked -= OnIconClick;
        }

        protected override void OnDispose()
        {
            TelraniaRewardsIconView.DisposeIfNotNull();
        }
    }
}
