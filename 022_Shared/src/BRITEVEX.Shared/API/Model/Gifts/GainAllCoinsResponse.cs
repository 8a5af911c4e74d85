namespace BRITEVEX.Shared.API.Model.Gifts
{
    // The answer to GainAllCoinsRequest (as in the first commit's Generated/Requests.cs, which stays out).
    public class GainAllCoinsResponse
    {
        public double total_collected_rewards;
        public int collected_gifts_amount;
        public CollectedCoupon[] collected_coupons;
    }
}
