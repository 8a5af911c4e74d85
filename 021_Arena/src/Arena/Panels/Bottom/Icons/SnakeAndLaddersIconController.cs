/*
 * Shows the bottom-panel icon for a time-limited feature. On start it asks the event bus for icon
 * data and turns the relative expiration into an absolute UTC time. It then loads a remote asset
 * bundle before it activates the icon. If the data is null, already expired, or the assets fail to
 * load, it reports the feature as not available instead. The base start runs only once the data is
 * valid, and TimeLeft feeds the base countdown from the stored expiry. A feature update asks for
 * the data again and stops the controller if none comes back.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class SnakeAndLaddersIconController : ExpirableFeatureIconControllerBase<SnakeAndLaddersIconView>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SnakeAndLaddersIconController");

        private readonly FeatureIconEventAggregator _featureIconEventAggregator;
        private readonly IFeatureProvider _featureProvider;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IEventBusPublisher _eventBusService;

        
        /// <summary>
        /// Absolute UTC expiry set in InitIcon. TimeLeft subtracts the current time from it, so it
        /// has to be set before base.OnStart can start any countdown.
        /// </summary>
        private DateTime _expirationTime;

        public SnakeAndLaddersIconController(
            SYDENOR.Common.View.UIFactory uiFactory,
            BRITEVEX.Analytics.RenvatraAnalytics analytics,
            FeatureIconEventAggregator featureIconEventAggregator,
            IFeatureProvider featureProvider,
            IEventBusPublisher eventBusService,
            IRemoteAssetsHandler assetsHandler)
            : base(uiFactory, FeatureIcon.SnakesAndLadders, analytics, true)
        {
            _featureIconEventAggregator = featureIconEventAggregator;
            _featureProvider = featureProvider;
            _eventBusService = eventBusService;
            _assetsHandler = assetsHandler;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Detached in OnDispose, which mirrors this subscription.
            _featureProvider.FeatureUpdated += OnFeatureUpdated;
        }

        protected override void OnDispose()
        {
            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
            // Clicked is attached only in ActivateIcon, so the handler is removed here only when a
            // view exists.
            if(View != null)
            {
                View.Clicked -= OnIconClick;
            }
            base.OnDispose();
        }

        protected override void OnStart()
        {
            // The request runs asynchronously, and InitIcon receives its result. StopToken is
            // passed along with the continuation.
            Observable.FromAsync<SnakesLobbyIconData>(PublishUpdateIconDataRequest)
                .Then(InitIcon, StopToken);
        }

        private Task<SnakesLobbyIconData> PublishUpdateIconDataRequest()
        {
            return _eventBusService.PublishRequestSafe<SnakesLobbyIconData>("SM.Snakes", "UpdateSnakesLobbyIcon");
        }

        private void InitIcon(SnakesLobbyIconData data)
        {
            // The controller may have been stopped while the request was in flight, so a late
            // result is ignored.
            if (!IsControllerAlive)
            {
                return;
            }
            // A null result means no icon data. The feature is reported unavailable and the base
            // start never runs.
            if(data == null)
            {
                DispatchFeatureNotAvailable(this);
                Log.Info(LogCategory.Feature, "SnL short info is Empty or feature unavailable!");
                return;
            }
            
            // ExpirationTime is read as milliseconds remaining. For example, 90000 gives an expiry
            // 90 seconds from now, and 0 or a negative value fails the check below.
            _expirationTime = DateTime.UtcNow.AddMilliseconds(data.ExpirationTime);
            if (_expirationTime <= DateTime.UtcNow)
            {
                Log.Info(LogCategory.Feature, "SnL time expired");
                DispatchFeatureNotAvailable(this);
                return;
            }
            // The base start is deferred until here, so it runs only for a live, unexpired
            // feature.
            base.OnStart();

            // Asset loading starts without being awaited. Activation happens later, when the
            // bundle request completes.
            StartResourcesLoad();
        }

        private async void StartResourcesLoad()
        {
            var result = await _assetsHandler.RequestAndWait("snakes_all", StopToken);

            // Liveness is checked again after the await, because the load can outlast the
            // controller.
            if (IsControllerAlive)
            {
                if (result)
                {
                    ActivateIcon();
                }
                else
                {
                    DispatchFeatureNotAvailable(this);
                    Log.Debug(LogCategory.Feature, "SnL art not loaded!");
                }
            }
        }

        protected override void ActivateIcon()
        {
            base.ActivateIcon();
            // The click handler is attached only after activation, so clicks before the assets
            // load do nothing here.
            View.Clicked += OnIconClick;
            Log.Debug(LogCategory.Feature, "SnL icon activated");
        }

        protected override TimeSpan TimeLeft()
        {
            // This becomes negative once the stored expiry has passed.
            return _expirationTime - DateTime.UtcNow;
        }

        protected override void DoIconAction()
        {
            _featureIconEventAggregator.FeatureIconClicked.Raise(FeatureIcon.SnakesAndLadders);
        }

        public async void OnFeatureUpdated()
        {
            // A non-null result is ignored. Only an empty response stops the icon.
            var result = await PublishUpdateIconDataRequest();
            if(result == null)
            {
                Stop();
            }
        }
    }
}
