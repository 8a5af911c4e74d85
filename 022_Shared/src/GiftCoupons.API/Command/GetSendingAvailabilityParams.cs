/*
 * Immutable parameter that names the coupon type to check for sending availability.
 */
using BRITEVEX.GiftCoupons.API.Model;

namespace BRITEVEX.GiftCoupons.API.Command
{
	public class GetSendingAvailabilityParams
	{
		public readonly CouponType Type;

		public GetSendingAvailabilityParams(CouponType type)
		{
			Type = type;
		}
	}
}
