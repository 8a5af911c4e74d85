/*
 * Share payload for lotto premium promotions: the base parameters plus the multiplier, with an
 * empty social title and description.
 */
using System.Collections.Generic;
using Evtero.Ext;

namespace BRITEVEX.Promotions.Model.Sharing
{
    public class SpecialLottoPremiumPromotionSharing : PromotionSharing
    {
        private readonly double _multiplier;

        public SpecialLottoPremiumPromotionSharing(GamePromotion gamePromotion, string promoType,
            string userName, double multiplier) : base(gamePromotion, promoType, userName)
        {
            _multiplier = multiplier;
        }

        protected override Dictionary<string, string> BuildUrlParameters()
        {
            var result = base.BuildUrlParameters();
            // Dictionary.Add throws on a repeated key, so "multiplier" must stay distinct from the
            // base keys. ToCommaSeparatedStringWithFractional produces the formatted value.
            result.Add("multiplier", _multiplier.ToCommaSeparatedStringWithFractional());
            return result;
        }

        protected override string PromotionSocialTitle => string.Empty;

        protected override string PromotionSocialDescription => string.Empty;
    }
}
