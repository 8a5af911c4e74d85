/*
 * Promotion share payload for a special turbo that adds current and former time values to the data
 * the base class takes from the promotion model.
 */
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public sealed class SpecialTurboPromotionSharing : SpecialPromotionSharing
    {
        public readonly double TimeNow;
        public readonly double TimeWas;

        public SpecialTurboPromotionSharing(PromotionModel promoModel, double timeNow, double timeWas)
            : base(promoModel)
        {
            TimeNow = timeNow;
            TimeWas = timeWas;
        }
    }
}
