/*
 * Hosts a Bakery icon whose node is made by another module and handed over through the event bus.
 * At start, if the Bakery segment is enabled, the controller subscribes to "BakeryArenaIconReady"
 * and then publishes "BakeryArenaIconRequest". Each reply goes to SetIconNode, which replaces and
 * disposes the previous node and reports availability. Feature updates only react to the feature
 * being turned off. Dispose first tells the other module the icon is going away, then frees the
 * node, the feature handler and the subscription.
 */
using System;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.Machines;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared;
using XLog;
using Evtero.Scene.V3;
using Evtero.Ext;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class BakeryArenaIconHolderController : BottomIconControllerBase
    {
        #region Fields

        private readonly IFeatureProvider _featureProvider;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IEventBusService _eventBusService;
        private AbstractNode _view;
        /// <summary>
        /// This is null when OnStart returned early, so it is disposed through DisposeIfNotNull.
        /// </summary>
        private IDisposable _subscriptionToken;
        private static readonly Logger Log = LogManager.Default
                                                   .GetLogger(nameof(BakeryArenaIconHolderController));
        #endregion


        #region Constructors

        public BakeryArenaIconHolderController(RenvatraAnalytics analytics, IFeatureProvider featureProvider,
            IRemoteAssetsHandler assetsHandler, IEventBusService eventBusService
        ) : base(FeatureIcon.Bakery, analytics)
        {
            _featureProvider = featureProvider;
            _assetsHandler = assetsHandler;
            _eventBusService = eventBusService;
        }

        #endregion


        #region Methods

        protected override void OnInitialize()
        {
            _featureProvider.FeatureUpdated += OnFeatureUpdated;
        }

        protected override void OnStart()
        {
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.Bakery))
            {
                DispatchFeatureNotAvailable(this);
                return;
            }

            // The subscription is made before the request is published, so a reply sent during the
            // publish call still reaches SetIconNode.
            _subscriptionToken = _eventBusService.Subscribe<AbstractNode>("SM.Bakery", "BakeryArenaIconReady", SetIconNode);
            _eventBusService.PublishSimple("SM.Bakery", "BakeryArenaIconRequest");
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // The disposing notice goes out while the node still exists, and only then is the node
            // freed.
            _eventBusService.PublishSimple("SM.Bakery", "BakeryArenaIconDisposing");
            _view.DisposeIfNotNull();
            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
            _subscriptionToken.DisposeIfNotNull();
        }

        #endregion

        public void SetIconNode(AbstractNode node)
        {
            // A second reply disposes the node from the first one before storing the new one, so
            // only the latest node is kept.
            _view.DisposeIfNotNull();
            _view = node;

            // A null node, or a segment turned off since start, is reported as not available.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.Bakery) && node != null)
                DispatchFeatureAvailable(this, _view);
            else
                DispatchFeatureNotAvailable(this);
        }

        private void OnFeatureUpdated()
        {
            // Turning the segment back on does nothing here, and the icon becomes available again
            // only through a later SetIconNode call.
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.Bakery))
            {
                Log.Info("Feature has been disabled");
                DispatchFeatureNotAvailable(this);
            }
        }
    }
}
