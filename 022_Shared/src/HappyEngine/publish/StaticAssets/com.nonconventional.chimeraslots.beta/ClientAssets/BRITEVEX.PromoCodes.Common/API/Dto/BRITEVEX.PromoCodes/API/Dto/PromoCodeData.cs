/*
 * Field container for one promo code as received; countdownMs is nullable, so a missing countdown
 * stays distinct from zero.
 */
namespace BRITEVEX.PromoCodes.API.Dto
{
    public class PromoCodeData
    {
        public long promocodeId;
        public double multiplier;
        public double fromCost;
        public double toCost;
        public string title;
        public string subtitle;
        public string backgroundMobileUrl;
        public double? countdownMs;
        public int rewardTypeId; // RewardType enumeration index
    }
}
