using System.Linq;
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Shared.Common.Model
{
    // The newer promotions' check on the older repository (GameSession.Promotions): the promotion is running and the
    // server named the indication for it, and the client shows that indication for that promotion. Both GamePromotion
    // enums carry the server's ids.
    public static class PromotionsRepositoryIndications
    {
        public static bool IsEnabled(this PromotionsRepository repository, GamePromotion promotion, string promotionIndication)
        {
            var id = (BRITEVEX.Shared.API.Model.Lobby.Promotions.GamePromotion)(int)promotion;
            if (!repository.IsEnabled(id))
                return false;

            var indicators = repository.Get(id).promotionIndicators;
            return indicators != null
                   && indicators.Contains(promotionIndication)
                   && PromotionIndications.HasSupportedUiIndication(promotion, promotionIndication);
        }
    }
}
