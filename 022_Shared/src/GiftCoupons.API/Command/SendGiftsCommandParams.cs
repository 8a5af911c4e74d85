/*
 * Immutable parameters for sending gifts: parent controller, coupon type, an optional friend list,
 * a gift-back flag and an optional view context.
 */
using System;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.GiftCoupons.API.Model;

namespace BRITEVEX.GiftCoupons.API.Command
{
	public class SendGiftsCommandParams
	{
		public readonly ControllerBase ParentController;
		public readonly CouponType Type;
		public readonly string[] LimitedFriendsIds;
		public readonly bool IsGiftBack;
		public readonly IViewContext ViewContext;

		public SendGiftsCommandParams(ControllerBase parentController, CouponType type, string[] limitedFriendsIds = null, Boolean isGiftBack = false, IViewContext viewContext = null)
		{
			ParentController = parentController;
			Type = type;
			// A null friend list becomes an empty array, so readers can iterate it without a null
			// check.
			LimitedFriendsIds = limitedFriendsIds ?? new string[0];
			IsGiftBack = isGiftBack;
			ViewContext = viewContext;
		}
	}
}
