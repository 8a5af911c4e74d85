/*
 * Tracks whether the remote assets tagged for external tooltips are present. AssetsAvailable is
 * set at initialization if they already are, or later when the tag handler reports their download.
 */
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbResourceComponent : SlotComponentBase
    {
        public bool AssetsAvailable { get; private set; }

        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IRemoteAssetsTagHandler _assetsTagHandler;
        
        private const string AssetTag = "external_tooltips";
        
        public HmbResourceComponent(IRemoteAssetsHandler assetsHandler, IRemoteAssetsTagHandler assetsTagHandler)
        {
            _assetsHandler = assetsHandler;
            _assetsTagHandler = assetsTagHandler;
        }
        
        protected override void OnInitialize()
        {
            Run();
        }

        private void Run()
        {
            if (_assetsHandler.IsAssetsAvailable(AssetTag))
            {
                OnAssetsDownloaded();
            }
            else
            {
                // The subscription is tied to the dispose token, and OnDispose also unsubscribes,
                // so the callback is removed on disposal either way.
                _assetsTagHandler.WithTag(AssetTag).SubscribeWithCancellation(OnAssetsDownloaded, DisposeToken);
            }
        }
        
        protected override void OnDispose()
        {
            _assetsTagHandler.WithTag(AssetTag).Unsubscribe(OnAssetsDownloaded);
        }
        
        /// <summary>
        /// The flag only ever becomes true; nothing in this class resets it.
        /// </summary>
        private void OnAssetsDownloaded()
        {
            AssetsAvailable = true;
        }
    }
}
