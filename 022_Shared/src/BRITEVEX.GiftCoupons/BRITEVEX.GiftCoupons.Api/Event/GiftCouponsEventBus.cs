/*
 * String constants naming the gift-coupon event bus events, grouped as actions, availability
 * lookups, sending and stats injection, plus the topic string they belong under.
 */
namespace BRITEVEX.GiftCoupons.API.Event
{
    public class GiftCouponsEventBusEvents
    {

        public const string CreateGiftCoupon = "CreateGiftCoupon";
        public const string CollectUserGift = "CollectUserGift";
        public const string CollectAllCoupons = "CollectAllCoupons";
        public const string ShowSendGiftsPopup = "ShowSendGiftsPopup";

        public const string GetSendingAvailability = "GetSendingAvailability";
        public const string GetCollectingAvailability = "GetCollectingAvailability";
        public const string GetCouponReceiversInfo = "GetCouponReceiversInfo";

        public const string SendGiftCoupons = "SendGiftCoupons";

        public const string InjectStatsResponse = "InjectStatsResponse";
    }


    public class GiftCouponsEventBusTopics
    {
        /// <summary>
        /// A single topic constant, shared by all the event names above.
        /// </summary>
        public const string Topic = "SM.GiftCoupons";
    }
}
