/*
 * Records PRAS remote assets as loaded. Execute sets AssetsLoaded on the inner-circle settings to
 * true and publishes a fresh object under "PrasRemoteAssetsLoaded" as a marker for nodes that read
 * that key.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Analytics;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Error.Analytics;
using SM.StaticAssetsLoadingSettings;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class PrasRemoteAssetsLoaderExtender : TaskResultNodeBase
    {        
        private const string ASSETS_TAG = "pras_package";

        private readonly IRenvatraAnalytics _analytics;
        private readonly IFeatureProvider _featureProvider;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;
        private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;        

        public PrasRemoteAssetsLoaderExtender(IFeatureProvider featureProvider,
            IRemoteAssetsHandler remoteAssetsHandler,
            IInnerCircleAvailableSettings innerCircleAvailableSettings,
            IRenvatraAnalytics analytics)
        {
            _featureProvider = featureProvider;
            _remoteAssetsHandler = remoteAssetsHandler;
            _innerCircleAvailableSettings = innerCircleAvailableSettings;
            _analytics = analytics;
           
        }

        public override async Task Execute()
        {
            // Assigned true here, so every run sets AssetsLoaded to true.
            var remoteAssetsLoaded = true;
            
            _innerCircleAvailableSettings.AssetsLoaded = remoteAssetsLoaded;

            // The stored object carries no data of its own.
            SetResult("PrasRemoteAssetsLoaded", new object());
        }
    }
}
