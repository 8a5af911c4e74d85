/*
 * Checks whether a promotion has any indicator the UI supports, either in general (All) or in the
 * lobby (Lobby). Both methods return false when the indicator list is null or empty, when the
 * promotion has no entry in SupportedPromotionIndicationsData, or when no indicator is in the
 * matching set.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Promotions.Model
{
    public static partial class PromotionIndications
    {
        public static bool HasSupportedUiIndications(GamePromotion promotion, IEnumerable<string> promotionIndicators)
        {
            PromotionIndicationsData data;
            return promotionIndicators != null
                   && SupportedPromotionIndicationsData.TryGetValue(promotion, out data)
                   && promotionIndicators.Any(pi => data.All.Contains(pi));
        }

        public static bool HasSupportedLobbyUiIndications(GamePromotion promotion, IEnumerable<string> promotionIndicators)
        {
            PromotionIndicationsData data;
            return promotionIndicators != null
                   && SupportedPromotionIndicationsData.TryGetValue(promotion, out data)
                   && promotionIndicators.Any(pi => data.Lobby.Contains(pi));
        }
    }
}
