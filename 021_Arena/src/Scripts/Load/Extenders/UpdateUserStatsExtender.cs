/*
 * When the login mode has a social profile and the segmentation profile contains
 * GiftAfterPurchase, turns on the gift-after-purchase setting and refreshes the user coupon stats.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class UpdateUserStatsExtender : TaskResultNodeBase
    {
        private readonly GameSession _gameSession;
        private readonly GiftAfterPurchaseSettings _giftAfterPurchaseSettings;
        private readonly UserCouponStatsService _userCouponStatsService;
        
        public UpdateUserStatsExtender(GameSession gameSession,
            GiftAfterPurchaseSettings giftAfterPurchaseSettings,
            UserCouponStatsService userCouponStatsService)
        {
            _gameSession = gameSession;
            _giftAfterPurchaseSettings = giftAfterPurchaseSettings;
            _userCouponStatsService = userCouponStatsService;
        }

        private async Task RefreshUserStats(SegmentationProfile featuresModel)
        {
            // The check short-circuits, so featuresModel is only read when the login has a social
            // profile. A null profile therefore only matters in that case.
            if (_gameSession.LoginMode.HasSocialProfile &&
                featuresModel.Contains(GameFeature.GiftAfterPurchase))
            {
                // The setting is turned on before Refresh, so it stays on even if the refresh
                // fails. This step never sets it back to false.
                _giftAfterPurchaseSettings.IsFeatureOn = true;
                await _userCouponStatsService.Refresh();
            }
        }
        
        public override async Task Execute()
        {
            var segmentationProfile = GetResult(RepositoryNames.SegmentationProfile) as SegmentationProfile;
            await RefreshUserStats(segmentationProfile);
        }
    }
}
