/*
 * Puts the clans button on the bottom panel and keeps it current: on start it reports the icon
 * available, subscribes to event-bus updates for the clan wall unread counter and for clan user
 * info, then fetches the initial unread count, loads the clan logo and attaches a new-badge child
 * controller. Subscriptions are held until OnStop, and the logo and unread-count loaders check
 * IsControllerAlive after each await because the controller can be stopped or disposed while they
 * wait. A click opens the clan arena only when the Clans segment is enabled.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using Evtero.Ext;
using EventBus.Extensions;
using EventBus.Request.Publish;
using EventBus.Serializable;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Clans.Arena;
using BRITEVEX.Clans.Arena.UI;
using BRITEVEX.Clans.API.Interfaces.Command;
using BRITEVEX.Clans.API.Interfaces.Service;
using BRITEVEX.Clans.API.Model;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Contracts.Settings;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class ClansIconController : BottomIconControllerBase
    {
        private readonly UIFactory _uiFactory;
        private readonly IEventBusService _eventBus;
        private readonly CommandFactory _commandFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly IClansService _clansService;
        private readonly IControllerFactory _controllerFactory;
        private readonly IGamerSettings _gamerSettings;
        /// <summary>
        /// Collects every event-bus subscription made in OnStart so OnStop can dispose them
        /// together.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        private ClansIconView _clansIcon;

        public ClansIconController(
            RenvatraAnalytics analytics,
            UIFactory uiFactory,
            IEventBusService eventBus,
            CommandFactory commandFactory,
            IFeatureProvider featureProvider,
            IClansService clansService,
            IControllerFactory controllerFactory,
            IGamerSettings gamerSettings
            ) : base(FeatureIcon.Clans, analytics)
        {
            _uiFactory = uiFactory;
            _eventBus = eventBus;
            _commandFactory = commandFactory;
            _featureProvider = featureProvider;
            _clansService = clansService;
            _controllerFactory = controllerFactory;
            _gamerSettings = gamerSettings;
        }
        
        protected override void OnInitialize()
        {
            _clansIcon = _uiFactory.CreateAndInitialize<ClansIconView>();

            _clansIcon.ClansClicked += OnIconClick;
        }

        protected override void OnStart()
        {
            // The icon is reported available right away, before the unread count or logo have
            // loaded; those fill in later.
            DispatchFeatureAvailable(this, _clansIcon);
            
            _subscriptions.Add(_eventBus.SubscribeDeserializableData<ClanWallUnreadCounterDto>(
                "SM.Clans",
                "ClanWallUnreadCounterTextUpdated",
                OnClanWallUnreadTextUpdated));
            
            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Clan", "ClanUserInfoUpdated", RefreshClanLogo));
            
            // The returned task is not awaited, so OnStart finishes without waiting for the unread
            // count.
            InitUnreadCounter();
            RefreshClanLogo();
            InitNewBadge();
        }

        private void InitNewBadge()
        {
            var controllerParameters = new NewBadgeIconController.Parameters
            {
                EndTime = _gamerSettings.ClansNewBadgeEndTime,
                NewBadgeView = _clansIcon,
                Feature = GameFeature.Clans
            };

            // The badge controller is built with the clans badge end time and this icon as its
            // view, then registered as a child through AddController.
            var controller = _controllerFactory.CreateEx<NewBadgeIconController>(controllerParameters)
               .Build();

            AddController(controller);
        }

        private async Task InitUnreadCounter()
        {
            // The request carries StopToken; a cancelled request, a null reply or a dead
            // controller leaves the counter as it was.
            var request = _eventBus.PublishRequest<ClanWallUnreadCounterDto>(
                "SM.Clans", 
                "GetClanWallUnreadCount", 
                UnitSerializable.Nothing, 
                StopToken);
            
            var dto = await request.Task;

            if(!IsControllerAlive || request.IsCanceled || dto == null)
                return;

            OnClanWallUnreadTextUpdated(dto);
        }

        /// <summary>
        /// The null check covers an update arriving before OnInitialize has created the icon.
        /// </summary>
        private void OnClanWallUnreadTextUpdated(ClanWallUnreadCounterDto unreadDto) =>
            _clansIcon?.UpdateUnreadMessagesCounter(unreadDto.TotalUnreadCount);

        private async void RefreshClanLogo()
        {
            var clanUserStatus = await _clansService.GetUserClanStatuses();

            if(!IsControllerAlive)
                return;

            // A user outside any clan, or whose cached clan model is not correct, gets the default
            // button instead of a logo.
            if (!clanUserStatus.IsInClan())
            {
                _clansIcon.SwitchToDefaultButton();
                return;
            }
            
            var activeClan = clanUserStatus.GetActiveUserClan();

            var clan = await _clansService.GetCachedClanModel(activeClan.ClanId);

            if (!IsControllerAlive)
                return;

            if (!clan.IsCorrect)
            {
                _clansIcon.SwitchToDefaultButton();
                return;
            }

            var logoUrl = clan.Logo.MediumLogoUrl;

            _clansIcon.UpdateLogoImage(logoUrl);
        }

        protected override async void DoIconAction()
        {
            // Clicks while the Clans segment is disabled do nothing.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.Clans))
            {
                await _commandFactory.Get<IOpenClanArenaCommand>().Execute(this);
            }
        }

        protected override void OnStop() => _subscriptions?.DisposeAll();

        protected override void OnDispose()
        {
            // The icon is unsubscribed before disposal; if OnInitialize never created it, there is
            // nothing to release.
            if (_clansIcon != null)
            {
                _clansIcon.ClansClicked -= OnIconClick;
                _clansIcon.Dispose();
            }
        }
    }
}
