/*
 * Share payload using only the base parameters (promo, plus user_name for some promotions), with
 * an empty social title and description.
 */
namespace BRITEVEX.Promotions.Model.Sharing
{
    public class SpecialPromotionSharing : PromotionSharing
    {
        public SpecialPromotionSharing(GamePromotion gamePromotion, string promoType, string userName)
            : base(gamePromotion, promoType, userName)
        {
        }

        protected override string PromotionSocialTitle => string.Empty;

        protected override string PromotionSocialDescription => string.Empty;
    }
}
