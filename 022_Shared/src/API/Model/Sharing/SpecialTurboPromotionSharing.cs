/*
 * Share payload for turbo promotions: the base parameters plus the current and previous time
 * values passed to the constructor, with an empty social title and description.
 */
using System.Collections.Generic;

namespace BRITEVEX.Promotions.Model.Sharing
{
    public class SpecialTurboPromotionSharing : PromotionSharing
    {
        private readonly double _timeNow;
        private readonly double _timeWas;

        public SpecialTurboPromotionSharing(GamePromotion gamePromotion, string promoType,
            string userName, double timeNow, double timeWas) : base(gamePromotion, promoType, userName)
        {
            _timeNow = timeNow;
            _timeWas = timeWas;
        }

        protected override Dictionary<string, string> BuildUrlParameters()
        {
            var results = base.BuildUrlParameters();
            // Both values go through culture-dependent double.ToString(), so 1.5 may appear as
            // "1.5" or "1,5". These keys differ from the base keys, so Add does not throw.
            results.Add("time_now", _timeNow.ToString());
            results.Add("time_was", _timeWas.ToString());
            return results;
        }

        protected override string PromotionSocialTitle => string.Empty;

        protected override string PromotionSocialDescription => string.Empty;
    }
}
