/*
 * Query parameters: a coupon group type and a flag that forces an update.
 */
using BRITEVEX.GiftCoupons.API.Model;

namespace BRITEVEX.GiftCoupons.API.Command
{
	public class GetCollectingAvailabilityParams
	{
		public CouponGroupType Type;
		public bool ForcedUpdate;
	}
}
