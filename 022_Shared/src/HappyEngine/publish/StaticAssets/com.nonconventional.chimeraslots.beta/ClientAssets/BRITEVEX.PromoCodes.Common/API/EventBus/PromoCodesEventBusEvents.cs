/*
 * String constants that name the promo codes event bus topic and its two events.
 */
namespace BRITEVEX.PromoCodes.API.EventBus
{
    public class PromoCodesEventBusEvents
    {
        public const string Topic = "PromoCodesEventBusTopic";

        public const string GetPromoCodeModels = "GetPromoCodeModels";
        public const string RedeemPromoCode = "RedeemPromoCode";
    }
}
