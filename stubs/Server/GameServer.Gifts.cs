// Stand-in for the game's servers: collecting the gifts other players sent (the coupon service marks a waiting gift
// collected; the main server's gift service then pays it: coins to the balance, or the free spins it holds).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        // The coupon service's answers the client treats as "already collected" and "could not be collected".
        public const long CouponAlreadyCollected = 1009;
        public const long CouponUnknown = 1001;

        // Tokens the coupon service has collected (paid ones stay: collecting them again is "already collected").
        private readonly HashSet<string> _collectedGifts = new HashSet<string>();

        private static bool IsGiftCollectRoute(string route)
        {
            return route == "coupon/v2/collect_coupon" || route == "coupon/v2/collect_all_coupons";
        }

        // coupon/v2/collect_coupon (one gift by its token) and coupon/v2/collect_all_coupons (every waiting gift, up to the limit).
        private string CollectGifts(Player player, string route, Dictionary<string, string> request)
        {
            if (route == "coupon/v2/collect_coupon")
            {
                var token = Get(request, "couponToken");
                TakeSharingCoupon(player, token);
                var gift = player.Gifts.FirstOrDefault(g => g.Token == token);
                if (token != null && _collectedGifts.Contains(token))
                {
                    return CommonError(CouponAlreadyCollected);
                }
                if (gift == null)
                {
                    return CommonError(CouponUnknown);
                }
                _collectedGifts.Add(token);
                player.GiftsCollectedAt.Add(Clock());
                return CommonResult(CollectedInfo(gift));
            }
            var collected = player.Gifts.Where(g => !_collectedGifts.Contains(g.Token)).Take(GiftCollectLimit).ToList();
            collected.ForEach(g => { _collectedGifts.Add(g.Token); player.GiftsCollectedAt.Add(Clock()); });
            return CommonResult(new
            {
                collectedCoupons = collected.Select(CollectedInfo).ToArray(),
                data = collected.Select(g => new { couponId = g.Id, couponToken = g.Token, giftTypeId = g.Type, senderSnId = g.SenderId, status = 1 }).ToArray(),
                collectData = new { todayCollected = Today(player.GiftsCollectedAt, Clock()), sendLimit = GiftSendLimit, collectLimit = GiftCollectLimit, collectAllAvailable = false }
            });
        }

        private static object CollectedInfo(Player.Gift gift)
        {
            return new
            {
                giftRewardType = gift.Type,
                giftTypeId = gift.Type,
                groupId = gift.Type,
                quantity = GiftValue(gift.Type),
                multiplier = 1,
                token = gift.Token,
                senderSnId = gift.SenderId,
                senderFirstName = gift.SenderFirstName,
                senderLastName = gift.SenderLastName,
                isGiftBackAllowed = true
            };
        }

        // The main server's "collect_coupon": pays one gift (coins to the balance, or its free spins) and removes it.
        private string GainGift(Player player, Dictionary<string, string> request)
        {
            var token = Get(request, "couponToken");
            var gift = player.Gifts.FirstOrDefault(g => g.Token == token);
            if (gift == null)
            {
                return MainError(CouponAlreadyCollected, "no such gift");
            }
            var coins = gift.Type == 1 ? GiftValue(gift.Type) : 0;
            Pay(player, gift, coins);
            return MainResult(new { balance = player.Balance, tier_id = 0, reward = coins, spin_amount = coins > 0 ? 0 : (int)GiftValue(gift.Type), game_gift_type = gift.Type });
        }

        // The main server's "collect_all_coupons": pays every collected coins gift (status 1); other gifts stay (status 0).
        private string GainAllCoins(Player player)
        {
            var collected = player.Gifts.Where(g => _collectedGifts.Contains(g.Token)).ToList();
            double total = 0;
            foreach (var gift in collected.Where(g => g.Type == 1))
            {
                total += GiftValue(gift.Type);
                Pay(player, gift, GiftValue(gift.Type));
            }
            return MainResult(new
            {
                total_collected_rewards = total,
                collected_gifts_amount = collected.Count(g => g.Type == 1),
                collected_coupons = collected.Select(g => new { token = g.Token, status = g.Type == 1 ? 1 : 0 }).ToArray()
            });
        }

        private void Pay(Player player, Player.Gift gift, double coins)
        {
            player.Balance += coins;
            player.Gifts.Remove(gift);
            _collectedGifts.Add(gift.Token);
        }
    }
}
