/*
 * Reads the all-stars flag from a dynamic object asset under the key isAllStars, using the asset
 * id from HotTodaySettings.
 */
using System.Threading.Tasks;
using DynamicConfig;
using BRITEVEX.DynamicAssets.API;
using XLog;

namespace BRITEVEX.Arena.Panels.TopPanelParts.HotToday
{
    public class HotTodayAssetsProvider
    {
        //-------------------------------------------------------------
        // Methods (Public)
        //-------------------------------------------------------------
        public HotTodayAssetsProvider(IDynamicAssetsService dynamicAssetsService, HotTodaySettings settings)
        {
            _dynamicAssetsService = dynamicAssetsService;
            _settings = settings;
        }
        
        public async Task<bool> GetHotTodayAllStarState()
        {
            // This may be -1 when the config lacks the id; the request is made regardless.
            var assetId = _settings.GetAssetId();
            var asset =
                await _dynamicAssetsService.GetObjectAsset<HotTodayAllStarDto>(assetId, HotTodayAllStarKey);

            // A missing asset counts as false, so the result is true only when the asset exists
            // and its Enabled field is set.
            return asset != null && asset.Enabled;
        }

        //-------------------------------------------------------------
        // Fields (Private)
        //-------------------------------------------------------------
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly HotTodaySettings _settings;

        private const string HotTodayAllStarKey = "isAllStars";
    }
}
