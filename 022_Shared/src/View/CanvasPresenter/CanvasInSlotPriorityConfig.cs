/*
 * Supplies feature priorities for each canvas id and builds a new dictionary on every call. Canvas
 * 5 ranks the quick-buy offer (2) above the daily challenge notification (1), so when both have
 * views the offer is shown.
 */
using System.Collections.Generic;
using SM.Segmentation.API;

namespace SYDENOR.Common.View.CanvasPresenter.Configs
{
    public static class CanvasInSlotPriorityConfig
    {
        public static Dictionary<int, Dictionary<string, int>> GetConfig()
        {
            return new Dictionary<int, Dictionary<string, int>>
            {
                {
                    5,
                    new Dictionary<string, int>
                    {
                        {GameFeature.DailyChallengeNotification.ToString(), 1},
                        {GameFeatureString.QuickBuyOffer.Id, 2}
                    }
                },
            };
        }
    }
}
