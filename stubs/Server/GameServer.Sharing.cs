// Stand-in for the game's servers: the gift a wall sharing carries. The main server's "create_event_coupon" names the
// coupon type a sharing event gives (and grants the player one such coupon); the coupon service's web/createCoupon.do
// (isSharing) then creates that coupon and keeps it; a friend who opens the post collects it like any other gift.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        // The answers for an event that gives no gift, and for a sharing coupon no event granted.
        public const long NoSharingGift = -41;
        public const long SharingCouponNotGranted = 1010;

        // The coupon type every gift-giving sharing event gives: coins.
        public const int SharingCouponType = 1;

        // Per player, the coupon types its sharing events granted and no coupon was created for yet.
        private readonly Dictionary<string, List<int>> _grantedSharingCoupons = new Dictionary<string, List<int>>();

        // The sharing coupons created and not yet collected, by token, with the player who shared them.
        private readonly Dictionary<string, (Player.Gift Gift, string SharerId)> _sharingCoupons = new Dictionary<string, (Player.Gift, string)>();

        // "create_event_coupon": the events with an id above zero give a gift (SpecialPromotion -2 and Giftless -1 do not).
        private string CreateEventCoupon(Player player, Dictionary<string, string> request)
        {
            if (GetInt(request, "p_event_type_id") <= 0)
            {
                return MainError(NoSharingGift, "no gift for this event");
            }
            if (!_grantedSharingCoupons.TryGetValue(player.UserId, out var granted))
            {
                _grantedSharingCoupons[player.UserId] = granted = new List<int>();
            }
            granted.Add(SharingCouponType);
            return MainResult(new { message = "ok", coupon_type = SharingCouponType });
        }

        // web/createCoupon.do: a sharing coupon of a type an event granted; answers as the coupon service does
        // ({couponId, couponToken}, or {code} on an error).
        private string CreateSharingCoupon(Dictionary<string, string> request)
        {
            var player = SessionPlayer(request);
            if (player == null)
            {
                return Json(new { code = InvalidSession });
            }
            var couponType = GiftType(Get(request, "couponTypeId"));
            var isSharing = string.Equals(Get(request, "isSharing"), "true", StringComparison.OrdinalIgnoreCase);
            if (!isSharing || !_grantedSharingCoupons.TryGetValue(player.UserId, out var granted) || !granted.Remove(couponType))
            {
                return Json(new { code = SharingCouponNotGranted });
            }
            var gift = NewGift(couponType, SnId(player), Get(request, "userFirstName"), Get(request, "userLastName"), Clock());
            _sharingCoupons[gift.Token] = (gift, player.UserId);
            return Json(new { couponId = gift.Id, couponToken = gift.Token });
        }

        // A friend (not the sharer) who opens the post: the sharing coupon becomes one of its gifts, once.
        private void TakeSharingCoupon(Player player, string token)
        {
            if (token != null && _sharingCoupons.TryGetValue(token, out var coupon) && coupon.SharerId != player.UserId
                && player.Gifts.All(g => g.Token != token))
            {
                _sharingCoupons.Remove(token);
                player.Gifts.Add(coupon.Gift);
            }
        }
    }
}
