/*
 * Controls the Auctions bottom-panel icon, which the Auctions feature turns on and off through
 * events. OnStart subscribes to activate and deactivate events, then publishes a trigger asking
 * the feature to start its icon flow. On activation the received parameters are stored and the
 * view's texts are customised from dynamic assets. After that the icon is activated and subscribed
 * to clicks. A click unsubscribes, waits on a request to show the inventory, and resubscribes if
 * the controller is still alive. Deactivation or timer expiry stops the controller.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using EventBus.Extensions;
using EventBus.Request.Publish;
using JetBrains.Annotations;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Auctions.API;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.DynamicAssets.API;
using XLog;


namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    [UsedImplicitly]
    public class AuctionsIconController : ExpirableFeatureIconControllerBase<AuctionsIconView>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AuctionsIconController));

        private readonly IEventBusService _eventBusService;
        private readonly ICommandFactory _commandFactory;
        /// <summary>
        /// Both event subscriptions are held together here and disposed together in OnDispose.
        /// </summary>
        private IDisposable[] _subscriptions;
        /// <summary>
        /// Set on each activation event. CustomizeIcon and TimeLeft read it, so they rely on an
        /// activation having arrived first.
        /// </summary>
        private AuctionsLobbyIconParameters _iconParameters;
        
        public AuctionsIconController
        (
            IUIFactory uiFactory,
            RenvatraAnalytics analytics,
            IEventBusService eventBusService,
            ICommandFactory commandFactory)
        : base(uiFactory, FeatureIcon.Auctions, analytics)
        {
            _eventBusService = eventBusService;
            _commandFactory = commandFactory;
        }

        protected override void OnStart()
        {
            base.OnStart();

            _subscriptions = new IDisposable[]
            {
                _eventBusService.Subscribe<AuctionsLobbyIconParameters>("Auctions",
                    "ActivateLobbyIcon", OnActivateIcon),
                _eventBusService.SubscribeSimple("Auctions",
                    "DeactivateLobbyIcon", OnDeactivateIcon)
            };

            _eventBusService.PublishSimple("Auctions",
                "TriggerLobbyIconFlow");
        }

        private void OnActivateIcon(AuctionsLobbyIconParameters iconParameters)
        {
            _iconParameters = iconParameters;
            // Then runs ProceedActivation when customisation finishes, tied to StopToken.
            // ProceedActivation activates without reading the returned flag.
            CustomizeIcon().Then(ProceedActivation, StopToken);
        }

        private void ProceedActivation(bool isCustomized)
        {
            ActivateIcon();
        }

        private Task<bool> CustomizeIcon()
        {
            // The view gets a custom assets handler for the asset key before the text
            // customisation runs against that same key.
            View.SetCustomAssetsHandler(_iconParameters.AssetKey);

            return _commandFactory.Get<IDynamicAssetsCustomizationCommand>()
                .CustomizeAsTexts(_iconParameters.AssetId, new[] {_iconParameters.AssetKey},
                    View, DynamicAssetsCustomizationStrategy.Optional, StopToken);
        }

        protected override void ActivateIcon()
        {
            base.ActivateIcon();
            SubscribeOnClick();

            Log.Debug(LogCategory.Feature, $"Auctions icon activated");
        }

        private void SubscribeOnClick()
        {
            // Removing the handler first keeps it from being attached twice if activation or
            // resubscription happens again.
            UnSubscribeFromClick();
            View.Clicked += OnIconClick;
        }

        private void UnSubscribeFromClick()
        {
            if (View != null)
            {
                View.Clicked -= OnIconClick;
            }
        }

        protected override TimeSpan TimeLeft()
        {
            return _iconParameters.Expiration - DateTime.UtcNow;
        }

        protected override async void DoIconAction()
        {
            // The click handler stays detached for the whole request, so repeated taps cannot send
            // more show-inventory requests until this one completes.
            UnSubscribeFromClick();
            
            await _eventBusService.PublishRequest<UnitSerializable>("Auctions",
                "ShowInventory",
                new UnitSerializable(), StopToken).Task;
            
            // The await may outlast the controller, so the click handler is restored only while
            // the controller is alive.
            if (IsControllerAlive)
            {
                SubscribeOnClick();
            }
        }

        private void OnDeactivateIcon()
        {
            Stop();
        }

        protected override void ActionOnTimerExpired()
        {
            Stop();
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();

            UnSubscribeFromClick();
            
            base.OnDispose();
        }
    }
}
