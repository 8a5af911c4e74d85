/*
 * Drives the dashes challenges icon on the bottom panel from challenge data fetched over the event
 * bus: each fetch stores the data, and while its expiration lies in the future the icon is
 * activated, shows the uncompleted count, is reported available and triggers a one-time tutorial.
 * Data updates on the bus trigger a refetch, and a click opens the dashes arena under an overlay
 * and then refetches. Click handling is detached during that flow and reattached afterwards, and
 * the async continuations are bound to StopToken.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using EventBus;
using EventBus.Events.Data;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.View;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Tutorial.Api.Command;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class DashesLobbyIconController : ExpirableFeatureIconControllerBase<DashesIconView>
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly IControllerFactory _controllerFactory;
        private readonly IEventBusService _eventBusService;
        private readonly IOverlayFactory _overlayFactory;
        private DashesRegularChallengesDataDto _data;
        private bool _isTutorialShown;
        private IDisposable _dataUpdatedSubscription;
        
        public DashesLobbyIconController(
            IUIFactory uiFactory,
            ICommandFactory commandFactory,
            IGamerSettings gamerSettings,
            IControllerFactory controllerFactory, 
            IEventBusService eventBusService,
            RenvatraAnalytics analytics,
            IOverlayFactory overlayFactory) : base(uiFactory, FeatureIcon.Dashes, analytics, false)
        {
            _commandFactory = commandFactory;
            _gamerSettings = gamerSettings;
            _controllerFactory = controllerFactory;
            _eventBusService = eventBusService;
            _overlayFactory = overlayFactory;
        }

        /// <summary>
        /// Active means the stored expiration still lies ahead; with no data or a non-positive
        /// expiration TimeLeft is zero, so the feature is inactive.
        /// </summary>
        private bool IsFeatureActive => TimeLeft().Ticks > 0L;
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            SubscribeOnClick();
            SubscribeOnUpdates();
        }

        private void SubscribeOnUpdates()
        {
            _dataUpdatedSubscription = _eventBusService.SubscribeSimple(
                "SM.Dashes.RegularChallenges", 
                "DataUpdated", 
                OnDataUpdated);
        }

        protected override void OnStart()
        {
            // Without a view nothing can be shown, so the feature is reported unavailable and no
            // data is fetched.
            if (View != null)
            {
                RefreshIconData(true);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }

        private void OnDataUpdated()
        {
            RefreshIconData(false);
        }
        
        /// <summary>
        /// Fetches the data, then applies it in a continuation bound to StopToken; firstUpdate
        /// tells SetDataToIcon whether an inactive result should disable the icon.
        /// </summary>
        private Task RefreshIconData(bool firstUpdate = false)
        {
            return Observable.FromAsync(GetRegularChallengesData)
                             .Then(data => SetDataToIcon(data, firstUpdate), StopToken);
        }

        private void SetDataToIcon(DashesRegularChallengesDataDto data, bool firstUpdate)
        {
            _data = data;
            
            // Three cases: active data shows and announces the icon; inactive data on the first
            // fetch disables it; inactive data on a later update changes nothing on screen, though
            // the stored data is still replaced.
            if (IsFeatureActive)
            {
                UpdateIcon();
                DispatchFeatureAvailable(this, View);
                TryStartIconTutorial();
            }
            else if (firstUpdate)
            {
                DisableIcon();
            }
        }
        
        protected override void OnDispose()
        {
            _dataUpdatedSubscription.DisposeIfNotNull();
            
            UnsubscribeFromClick();
            
            base.OnDispose();
        }

        protected override void DoIconAction()
        {
            // The click handler is removed before opening, so extra clicks can't open the arena
            // twice; it is restored only after the open and the refetch complete.
            UnsubscribeFromClick();
            
            OpenArena()
                .ThenAsync(() => RefreshIconData(false), StopToken)
                .Then(SubscribeOnClick, StopToken);
        }

        private async Task OpenArena()
        {
            // The overlay is shown for the duration of the open request and disposed when it
            // completes, even if it throws.
            using (_overlayFactory.Show(ViewContext))
            {
                await _eventBusService.PublishRequestWithoutResponseSafe(
                    "SM.Dashes", 
                    "OpenDashesArena", 
                    new OpenDashesArenaDto());
            }
        }

        private Task<DashesRegularChallengesDataDto> GetRegularChallengesData()
        {
            return _eventBusService.PublishRequestSafe<DashesRegularChallengesDataDto>(
                "SM.Dashes.RegularChallenges", 
                "GetData");
        }

        protected override void ActionOnTimerExpired()
        {
        }
        
        /// <summary>
        /// Expiration is a Unix time in milliseconds; e.g. an expiration 60,000 ms after now gives
        /// 60 seconds, and one already passed gives a negative span, which IsFeatureActive also
        /// treats as inactive.
        /// </summary>
        protected override TimeSpan TimeLeft()
        {
            if ((_data?.Expiration ?? 0) <= 0)
            {
                return TimeSpan.Zero;
            }

            return TimeSpan.FromMilliseconds(_data.Expiration - DateTime.UtcNow.ToUnixTimeTotalMilliseconds());
        }

        private void UpdateIcon()
        {
            ActivateIcon();
            UpdateUncompletedDashesCount();
        }
        
        private void TryStartIconTutorial()
        {
            // The tutorial is requested at most once per controller instance, on the first active
            // data.
            if (_isTutorialShown)
                return;

            _isTutorialShown = true;
            _commandFactory.Get<IShowTutorialCommand>().Execute("ChallengesIntroLobby", this, (View));
        }
        
        private void SubscribeOnClick()
        {
            // Removing first keeps the handler attached only once even when SubscribeOnClick runs
            // repeatedly.
            UnsubscribeFromClick();
            
            if (View != null)
            {
                View.Clicked += OnIconClick;
            }
        }
        
        private void UnsubscribeFromClick()
        {
            if (View != null)
            {
                View.Clicked -= OnIconClick;
            }
        }

        private void UpdateUncompletedDashesCount()
        {
            if (IsFeatureActive)
            {
                int uncompletedDashesCount = _data.Amount;
                View.SetUncompletedChallenges(uncompletedDashesCount);
            }
        }

        private void DisableIcon()
        {
            View.HideIndicationWhenDashFinished();
            DispatchFeatureNotAvailable(this);
        }

    }
}
