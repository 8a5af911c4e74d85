/*
 * One collected coupon: reward, type and group ids, amount, multiplier, token, sender, gift-back
 * flag, and the raw coupon.
 */
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CollectedCouponInfo
    {
        public int giftRewardType;
        public int giftTypeId;
        public int groupId;
        public double quantity;
        public float multiplier;
        public string token;
        public string senderSnId;
        public string senderFirstName;
        public string senderLastName;
        public bool isGiftBackAllowed;

        public Coupon RawCoupon;
    }
}
