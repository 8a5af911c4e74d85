/*
 * Share payload for piggy promotions: the base parameters plus a percentage, with an empty social
 * title and description.
 */
using System.Collections.Generic;

namespace BRITEVEX.Promotions.Model.Sharing
{
    public class SpecialPiggyPromotionSharing : PromotionSharing
    {
        private readonly double _percentage;

        public SpecialPiggyPromotionSharing(GamePromotion gamePromotion, string promoType,
            string userName, double percentage) : base(gamePromotion, promoType, userName)
        {
            _percentage = percentage;
        }

        protected override Dictionary<string, string> BuildUrlParameters()
        {
            var result = base.BuildUrlParameters();
            // double.ToString() follows the current culture, so 12.5 may be sent as "12.5" or
            // "12,5" depending on the device locale.
            result.Add("percent", _percentage.ToString());
            return result;
        }

        protected override string PromotionSocialTitle => string.Empty;

        protected override string PromotionSocialDescription => string.Empty;
    }
}
