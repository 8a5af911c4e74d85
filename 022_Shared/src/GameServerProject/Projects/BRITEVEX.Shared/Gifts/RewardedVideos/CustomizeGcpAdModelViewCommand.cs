/*
 * Builds a GcpAdViewModel for an ad by choosing a dynamic asset id: the ad's own id when valid,
 * otherwise the configured default. It then loads the title and message texts from that asset.
 */
using System.Threading.Tasks;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.RewardedVideos.API.Model;
using SYDENOR.Common.Extensions;
using BRITEVEX.Shared.Gifts.Model;
using DynamicConfig;

namespace BRITEVEX.Shared.Gifts.RewardedVideos
{
    public class CustomizeGcpAdModelViewCommand
    {
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly IDynamicConfig _dynamicConfig;

        public CustomizeGcpAdModelViewCommand(IDynamicAssetsService dynamicAssetsService, IDynamicConfig dynamicConfig)
        {
            _dynamicAssetsService = dynamicAssetsService;
            _dynamicConfig = dynamicConfig;
        }

        public async Task<GcpAdViewModel> Execute(AdModel adModel)
        {
            // The default is read on every call, so config changes apply to the next ad.
            var defaultAssetId = _dynamicConfig.Get<string>("rewarded_videos:gcp_asset_id");
            string assetId = AssetIdValidationModel.IsValid(adModel.AssetId) ? adModel.AssetId : defaultAssetId;

            // Title and message are fetched one after the other, not in parallel.
            var title = await _dynamicAssetsService.GetTextAsset(assetId, RewardedVideosAssetsConfig.VideoAdTitle);
            var message = await _dynamicAssetsService.GetTextAsset(assetId, RewardedVideosAssetsConfig.VideoAdMessage);

            return new GcpAdViewModel(adModel, title, message);
        }
    }
}
