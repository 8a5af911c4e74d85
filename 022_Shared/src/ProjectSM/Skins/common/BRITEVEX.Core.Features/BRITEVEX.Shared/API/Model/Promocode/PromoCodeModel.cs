/*
 * Describes a promo code list response. Each item pairs a code's data (multiplier, cost range,
 * texts, background image URL, an optional countdown and a reward type id) with a state string.
 */
namespace BRITEVEX.Shared.API.Model.Promocode
{
    public class PromoCodeResponse
    {
        public PromoCodeItem[] promocodesInfo;
    }

    public class PromoCodeItem
    {
        public PromoCodeData promocode;
        public string state;
    }

    public class PromoCodeData
    {
        public long promocodeId;
        public double multiplier;
        public double fromCost;
        public double toCost;
        public string title;
        public string subtitle;
        public string backgroundMobileUrl;
        /// <summary>
        /// Nullable, so a missing or null countdown in the reply stays null instead of becoming 0.
        /// </summary>
        public double? countdownMs;
        public int rewardTypeId;
    }
}
