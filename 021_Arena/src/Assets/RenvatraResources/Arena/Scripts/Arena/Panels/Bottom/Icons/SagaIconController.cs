/*
 * Controls a time-limited Saga icon in the bottom panel. It requests icon parameters over the
 * event bus, turns their TTL into an end time, and customizes the view's image and title from
 * dynamic assets before making the icon available. Data is fetched on start and again each time
 * the ActivateLobbyIcon event is published. TimeLeft feeds the expirable base class, and on timer
 * expiry the controller stops itself. A click opens the Saga screen behind an overlay, with the
 * click handler detached until that request finishes.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using EventBus;
using EventBus.Events.Data;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.UI.CrossmoduleExtensions;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views.Saga;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.CommonViews.Popups;
using XLog;
using BRITEVEX.AutofacExtensions.Controllers;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class SagaIconController : ExpirableFeatureIconControllerBase<SagaIconView>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SagaIconController");
        private readonly IEventBusService _eventBusService;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Event bus subscriptions created in OnInitialize and disposed together in OnDispose.
        /// </summary>
        private IDisposable[] _subscriptions;

        /// <summary>
        /// Parameters from the latest GetSagaIconData response, or null when that response was
        /// null. Customization, activation and OpenWorld all read them.
        /// </summary>
        private SagaLobbyIconParameters _iconParameters;
        /// <summary>
        /// Starts at construction time, so TimeLeft is zero until a response with a positive TTL
        /// arrives.
        /// </summary>
        private DateTime _endTime;

        private bool IsFeatureActive => TimeLeft().Ticks > 0;

        public SagaIconController(IUIFactory uiFactory, RenvatraAnalytics analytics,
            IEventBusService eventBusService, IOverlayFactory overlayFactory, ICommandFactory commandFactory) :
            base(uiFactory, FeatureIcon.Saga, analytics, true)
        {
            _eventBusService = eventBusService;
            _overlayFactory = overlayFactory;
            _commandFactory = commandFactory;
            _endTime = DateTime.UtcNow;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SubscribeOnClick();
            SubscribeOnUpdates();
        }

        private void SubscribeOnClick()
        {
            // Detaching first keeps the handler from being attached twice, because a C# event
            // accepts the same delegate more than once.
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

        protected override void OnStart()
        {
            if (View != null)
            {
                // Passing true lets an already expired first response report the feature as not
                // available. Later refreshes from the event bus skip that dispatch.
                RefreshIconData(true);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
            }
        }

        private void SubscribeOnUpdates()
        {
            _subscriptions = new[]
            {
                _eventBusService.SubscribeSimple("SM.Saga", "ActivateLobbyIcon",
                    () => { RefreshIconData(); })
            };
        }

        private void RefreshIconData(bool firstUpdate = false)
        {
            // The fetched parameters go to SetDataToIcon with StopToken passed along, tying the
            // continuation to the controller's running period.
            Observable.FromAsync(GetSagaIconData)
                .Then(data => SetDataToIcon(data, firstUpdate), StopToken);
        }

        private Task<bool> CustomizeLobbyIcon()
        {
            View.PrepareViewForCustomization(_iconParameters.ImageAssetKey, _iconParameters.TitleAssetKey);
            IDynamicAssetsCustomizationCommand command = _commandFactory.Get<IDynamicAssetsCustomizationCommand>();
            var customizeTask = command.CustomizeAsMedia(_iconParameters.AssetId, new[] {_iconParameters.ImageAssetKey},
                View,
                DynamicAssetsCustomizationStrategy.Optional, StopToken);
            // Text customization is chained after media customization through ThenIfTrue. Both
            // steps use the same asset id, the Optional strategy and StopToken.
            return customizeTask.ThenIfTrue(() =>
                    command.CustomizeAsTexts(_iconParameters.AssetId, new[] {_iconParameters.TitleAssetKey}, View,
                        DynamicAssetsCustomizationStrategy.Optional, StopToken), false, StopToken);
        }

        private Task<bool> SetDataToIcon(SagaLobbyIconParameters data, bool firstUpdate)
        {
            _iconParameters = data;
            // A null response clears the stored parameters and leaves the icon's current state
            // untouched.
            if(_iconParameters == null)
            {
                return Task.FromResult(false);
            }
            // TTL is read as milliseconds from now. A TTL of 5000 puts the end time five seconds
            // ahead, so IsFeatureActive is true. A TTL of 0 or less leaves no time.
            _endTime = DateTime.UtcNow.AddMilliseconds(data.TTL);
            if (IsFeatureActive)
            {
                // Activation is chained after customization of the image and title through
                // ThenIfTrue, so it depends on the customization result.
                return CustomizeLobbyIcon().ThenIfTrue(ActivateLobbyIcon, false, StopToken);
            }

            if (firstUpdate)
            {
                DispatchFeatureNotAvailable(this);
            }

            return Task.FromResult(false);
        }

        private Task<SagaLobbyIconParameters> GetSagaIconData()
        {
            return _eventBusService.PublishRequestSafe<SagaLobbyIconParameters>("SM.Saga", "GetSagaIconData");
        }

        private Task<bool> ActivateLobbyIcon()
        {
            // The timer is hidden when the parameters ask for no timer. Otherwise the view's timer
            // is left as it is.
            if (!_iconParameters.IsTimerVisible)
            {
                View.HideTimer();
            }

            DispatchFeatureAvailable(this, View);
            ActivateIcon();
            Log.Debug(LogCategory.Feature, "Saga icon activated");

            return Task.FromResult(true);
        }

        protected override TimeSpan TimeLeft()
        {
            // Subtracts in Unix milliseconds. An end time 90000 ms ahead gives 90 seconds, and an
            // end time at or before now gives zero.
            return _endTime > DateTime.UtcNow
                ? TimeSpan.FromMilliseconds(_endTime.ToUnixTimeTotalMilliseconds() - DateTime.UtcNow.ToUnixTimeTotalMilliseconds())
                : TimeSpan.Zero;
        }

        protected override void DoIconAction()
        {
            // The click handler is removed while the open request runs and restored when it
            // completes, so repeated taps in between send no further requests.
            UnsubscribeFromClick();
            OpenWorld().Then(SubscribeOnClick, StopToken);
        }

        private async Task OpenWorld()
        {
            // The using block disposes the overlay whether the request finishes or throws.
            using (_overlayFactory.Show(ViewContext))
            {
                await _eventBusService.PublishRequestWithoutResponseSafe("SM.Saga", "OpenSagaScreen",
                    new SagaNavigationParameters {NavigationType = _iconParameters.NavigationTarget});
            }
        }

        protected override void ActionOnTimerExpired()
        {
            // Expiry stops the whole controller instead of only changing the view.
            Stop();
        }

        protected override void OnDispose()
        {
            UnsubscribeFromClick();
            _subscriptions.DisposeAll();
            base.OnDispose();
        }
    }
}
