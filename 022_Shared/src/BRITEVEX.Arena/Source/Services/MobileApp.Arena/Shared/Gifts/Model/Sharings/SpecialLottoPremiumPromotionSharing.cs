/*
 * Promotion share payload for a special lotto premium that adds a multiplier to the data the base
 * class takes from the promotion model.
 */
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public sealed class SpecialLottoPremiumPromotionSharing : SpecialPromotionSharing
    {
        public readonly double Multiplier;

        public SpecialLottoPremiumPromotionSharing(PromotionModel promoModel, double multiplier)
            : base(promoModel)
        {
            Multiplier = multiplier;
        }
    }
}
