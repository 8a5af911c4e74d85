/*
 * Reads the multiplier of the MultiplySpecialBonus promotion. Get throws KeyNotFoundException when
 * that promotion is absent or inactive. The chain throws NullReferenceException when the data is
 * not MultiplySpecialBonusData.
 */
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Promotions.Repository
{
    public static class PromotionsRepositoryExt 
    {
        public static double GetSpecialBonusPromotionMultiplier(this PromotionsRepository repository)
        {
            return repository
                .Get(GamePromotion.MultiplySpecialBonus)
                .GetData<MultiplySpecialBonusData>()
                .multiplier;
        }
    }
}
