using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Promotions.Model
{
    /// <summary>
    /// Whether a promotion's indicators (as the server sends them) name any indication the client shows for that
    /// promotion: in the lobby (the data's Lobby list) or anywhere (All). PromotionsRepository keeps a promotion
    /// enabled only when it does.
    /// </summary>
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
