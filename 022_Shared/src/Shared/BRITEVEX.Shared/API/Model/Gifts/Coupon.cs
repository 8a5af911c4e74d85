/*
 * Gift coupon shapes: CouponLight keeps only the id and token pair, while Coupon adds sender,
 * type, status, timestamps, error code, quantity and a payload.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CouponLight
    {
        public long couponId;
        public string couponToken;
    }

    public class Coupon
    {
        public long couponId;
        public string couponToken;
        public int giftTypeId;
        public string giftTypeValue;
        public string senderSnId;
        /// <summary>
        /// isUserToUser and isGiftBackAllowed are ints, not bools, so callers compare numbers.
        /// </summary>
        public int isUserToUser;
        public int isGiftBackAllowed;
        public int status;
        public long createdTs;
        public long statusChangeTs;
        public int createdDay;
        public string senderFirstName;
        public string senderLastName;
        public int errorCode;
        public string token;
        public int typeId;
        public int groupId;
        public double quantity;
        public Payload payload;
    }
}
