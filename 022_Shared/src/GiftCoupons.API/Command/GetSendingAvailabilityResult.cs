/*
 * Mutable result of a send check: the status, cooldown reset time, sent count and limit.
 */
using System;

namespace BRITEVEX.GiftCoupons.API.Command
{
	public class GetSendingAvailabilityResult
	{
		public CouponSendingAvailabilityStatus Status;
		public DateTime CooldownResetTs;
		public int AlreadySend;
		public int SendLimit;
	}
}
