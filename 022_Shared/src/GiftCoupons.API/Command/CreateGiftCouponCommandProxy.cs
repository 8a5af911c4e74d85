/*
 * Event bus command proxy for gift coupon creation, typed on GiftCoupon and
 * CreateGiftCouponParams; the constructor only passes its dependencies to the base class.
 */
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions.Commands;
using EventBus.Extensions.RemoteApi;
using BRITEVEX.GiftCoupons.API.Model;

namespace BRITEVEX.GiftCoupons.API.Command
{
	public class CreateGiftCouponCommandProxy : EventBusCommandsProxy<GiftCoupon, CreateGiftCouponParams>
	{
		public CreateGiftCouponCommandProxy(IEventBusService busService, IEnumerable<IEventBusCommandsBinder> bindings, IEventBusCommandsFactory factory, EventBusProxyStorage storage) : base(busService, bindings, factory, storage)
		{
		}
	}
}
