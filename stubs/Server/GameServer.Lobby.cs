// Stand-in for the game's servers, the newer lobby server's calls (LobbyApi's JSON requests): inbox and gifts between
// players (sent to the ids friends know them by; the store's calls are in GameServer.Store.cs). Answers in the common server form {data, service: {errorCode}};
// the player is the one whose session the request's session_id (header or field) names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const long NoGiftReceivers = -40;
        public const int GiftSendLimit = 50;
        public const int GiftCollectLimit = 100;
        public const long CouponSendLimitExceeded = 1008;

        // What a test reads of the server's state: the player a session belongs to, and its balance.
        public string UserIdOfSession(string sessionToken)
        {
            lock (_lock)
            {
                return Find(p => p.SessionToken == sessionToken)?.UserId;
            }
        }

        public double BalanceOf(string userId)
        {
            lock (_lock)
            {
                return _players[userId].Balance;
            }
        }

        private static bool IsLobbyRoute(string route)
        {
            return route.StartsWith("lobby/") || route.StartsWith("coupon/") || route.StartsWith("common/") || route.StartsWith("piggybank/") || route.StartsWith("offers/") || route == "update_user_info";
        }

        private string Lobby(string route, Dictionary<string, string> request)
        {
            if (UnderMaintenance)
            {
                return CommonError(UnderMaintenanceCode);
            }
            var player = SessionPlayer(request);
            if (player == null)
            {
                return CommonError(InvalidSession);
            }
            var now = Clock();
            if (route == "lobby/INBox")
            {
                return CommonResult(player.Messages.Where(m => m.Id > player.LastSeenMessageId).Select(m => new
                {
                    message_id = m.Id,
                    message_priority = 1,
                    message_url = (string)null,
                    act_data = (string)null,
                    message_act_id = m.Action,
                    message_type_id = 1,
                    created_ts = m.CreatedTs
                }).ToArray());
            }
            if (route == "lobby/INBox/update")
            {
                player.LastSeenMessageId = Math.Max(player.LastSeenMessageId, GetLong(request, "lastSeenMessageId"));
                return CommonResult(null);
            }
            if (route == "coupon/v2/user_coupons")
            {
                return CommonResult(new
                {
                    data = player.Gifts.Select(g => new
                    {
                        couponId = g.Id,
                        couponToken = g.Token,
                        giftTypeId = g.Type,
                        giftTypeValue = GiftValue(g.Type).ToString(System.Globalization.CultureInfo.InvariantCulture),
                        senderSnId = g.SenderId,
                        isUserToUser = 1,
                        isGiftBackAllowed = 1,
                        status = 0,
                        createdTs = g.CreatedTs,
                        senderFirstName = g.SenderFirstName,
                        senderLastName = g.SenderLastName
                    }).ToArray(),
                    collectData = new { todayCollected = Today(player.GiftsCollectedAt, now), sendLimit = GiftSendLimit, collectLimit = GiftCollectLimit, collectAllAvailable = player.Gifts.Count > 1 }
                });
            }
            if (route.StartsWith("coupon/v2/send_coupon_v2/"))
            {
                return SendGift(player, route.Substring("coupon/v2/send_coupon_v2/".Length), request, now);
            }
            if (IsGiftCollectRoute(route))
            {
                return CollectGifts(player, route, request);
            }
            // the names a social player's profile gives (the load sends them after the user info)
            if (route == "update_user_info")
            {
                player.FirstName = Get(request, "first_name");
                player.LastName = Get(request, "last_name");
                return CommonResult(null);
            }
            if (route == "lobby/gamesInfo")
            {
                return GamesInfo(player);
            }
            if (route == "lobby/v4/SlotoClassicInfo")
            {
                return SlotoClassicInfo(player, request);
            }
            if (route == "lobby/v2/features")
            {
                return FeaturesAsked(request);
            }
            return TierRoutes(player, route, request) ?? Store(player, route, request) ?? CommonError(UnknownCommand);
        }

        // A gift to each receiver the server knows (each gets it in its gifts and a message in its inbox).
        private string SendGift(Player sender, string type, Dictionary<string, string> request, DateTime now)
        {
            var giftType = GiftType(type);
            var receiverIds = Get(request, "receiverIds") is string ids && ids.StartsWith("[")
                ? JsonNode.Parse(ids).AsArray().Select(n => n.ToString()).ToArray()
                : new string[0];
            var receivers = _players.Values.Where(p => p != sender && receiverIds.Contains(SnId(p))).ToList();
            if (Today(sender.GiftsSentAt, now) + receivers.Count > GiftSendLimit)
            {
                return CommonError(CouponSendLimitExceeded);
            }
            Player.Gift first = null;
            foreach (var receiver in receivers)
            {
                var gift = NewGift(giftType, SnId(sender), Get(request, "firstName"), Get(request, "lastName"), now);
                receiver.Gifts.Add(gift);
                sender.GiftsSentAt.Add(now);
                receiver.AddMessage(_nextId++, 6, now);
                first = first ?? gift;
            }
            return first == null ? CommonError(NoGiftReceivers) : CommonResult(new { couponId = first.Id, couponToken = first.Token });
        }

        // A gift with an id and token of its own (sent to players, or kept for a sharing).
        private Player.Gift NewGift(int type, string senderId, string senderFirstName, string senderLastName, DateTime now)
        {
            return new Player.Gift
            {
                Id = _nextId++,
                Token = NewToken(),
                Type = type,
                SenderId = senderId,
                SenderFirstName = senderFirstName,
                SenderLastName = senderLastName,
                CreatedTs = new DateTimeOffset(now).ToUnixTimeSeconds()
            };
        }

        // How many of the times fall on the server's day.
        private static int Today(List<DateTime> times, DateTime now)
        {
            return times.Count(t => t.Date == now.Date);
        }

        // The id friends know a player by: its social id, or a guest's user id.
        private static string SnId(Player player)
        {
            return player.SocialId ?? player.UserId;
        }

        // A gift type by its number or its name.
        private static int GiftType(string type)
        {
            return int.TryParse(type, out var number) ? number : Array.IndexOf(new[] { "Coins", "Spins5", "Spins10", "UserBonus" }, type) + 1;
        }

        private static double GiftValue(int type)
        {
            return type == 1 ? 1000 : type == 2 ? 5 : type == 3 ? 10 : 500;
        }

        private static long GetLong(Dictionary<string, string> request, string key)
        {
            return long.TryParse(Get(request, key), out var value) ? value : 0;
        }

        private static string CommonResult(object data)
        {
            return Json(new { data, service = new { errorCode = 0 } });
        }

        private static string CommonError(long code)
        {
            return Json(new { service = new { errorCode = code } });
        }
    }
}
