/*
 * Configures the TRS service from the segmentation profile published earlier. The reward shop
 * counts as available when the profile contains OneRewardShop. Its URL comes from the dynamic
 * config key "trs:oneRewardUrl" and is read whether or not the feature is on.
 */
using System.Threading.Tasks;
using DynamicConfig;
using SYDENOR.Common.Utils.TaskResultNode;
using SM.Segmentation.API;
using BRITEVEX.Trs.API.Contracts.Service;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitTrsExtender : TaskResultNodeBase
    {
        private readonly IDynamicConfig _dynamicConfig;
        private readonly ITrsService _trsService;

        public InitTrsExtender(IDynamicConfig dynamicConfig, ITrsService trsService)
        {
            _dynamicConfig = dynamicConfig;
            _trsService = trsService;
        }

        public override Task Execute()
        {
            // Requires "SegmentationProfile" to be set by an earlier node; a missing value becomes
            // null, and Contains then throws.
            var featuresModel = GetResult("SegmentationProfile") as SegmentationProfile;
            InitTrs(featuresModel);
            return Task.FromResult(Task.CompletedTask);
        }

        private void InitTrs(SegmentationProfile featuresModel)
        {
            bool isLoyaltyShopAvailable = featuresModel.Contains(GameFeature.OneRewardShop);
            string loyaltyShopUrl = _dynamicConfig.Get<string>("trs:oneRewardUrl");
            
            _trsService.Initialize(isLoyaltyShopAvailable, loyaltyShopUrl);
        }
    }
}
