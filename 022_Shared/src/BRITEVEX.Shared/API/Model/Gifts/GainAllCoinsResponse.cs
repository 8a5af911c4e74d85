/*
 * Collect-all result: the summed reward value, a gift count and the per-coupon results.
 */
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class GainAllCoinsResponse
    {
        public double total_collected_rewards;
        public int collected_gifts_amount;
        public CollectedCoupon[] collected_coupons;
    }
}
