// Stand-in for the game's servers, the newer lobby server's calls (LobbyApi's JSON requests): inbox, gifts between
// players, the store's transactions and the piggy bank. Answers in the common server form {data, service: {errorCode}};
// the player is the one whose session the request's session_id (header or field) names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        // The store's rules: each payment option's coins and price; a transaction completes only with a purchase token
        // the store really issued (RegisterPurchase: billing answers unpaid unless a test's own call bought something).
        public static readonly Dictionary<int, (double Coins, double Cost)> PaymentOptions = new Dictionary<int, (double, double)>
        {
            { 1, (10000, 0.99) }, { 2, (50000, 4.99) }, { 3, (120000, 9.99) }
        };
        public const long UnknownTransaction = -30;
        public const long UnknownPaymentOption = -31;
        public const long NoGiftReceivers = -40;
        public const double PiggyBankGoal = 50000;
        public const int GiftSendLimit = 50;
        public const int GiftCollectLimit = 100;

        private readonly Dictionary<string, Transaction> _transactions = new Dictionary<string, Transaction>();
        private readonly HashSet<string> _purchases = new HashSet<string>();
        private long _nextId = 100;

        private class Transaction
        {
            public string Ticket;
            public string UserId;
            public int PaymentPageId;
            public int PaymentOptionId;
            public int SourceTypeId;
            public string Status;
        }

        // A purchase the store issued (only a test's own call makes one).
        public void RegisterPurchase(string purchaseToken)
        {
            lock (_lock)
            {
                _purchases.Add(purchaseToken);
            }
        }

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
            return route.StartsWith("lobby/") || route.StartsWith("coupon/") || route.StartsWith("common/") || route.StartsWith("piggybank/");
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
                    collectData = new { todayCollected = 0, sendLimit = GiftSendLimit, collectLimit = GiftCollectLimit, collectAllAvailable = player.Gifts.Count > 1 }
                });
            }
            if (route.StartsWith("coupon/v2/send_coupon_v2/"))
            {
                return SendGift(player, route.Substring("coupon/v2/send_coupon_v2/".Length), request, now);
            }
            if (route == "common/v2/createTransaction")
            {
                var optionId = (int)GetLong(request, "paymentOptionId");
                if (!PaymentOptions.ContainsKey(optionId))
                {
                    return CommonError(UnknownPaymentOption);
                }
                var transaction = new Transaction
                {
                    Ticket = "T" + _nextId++,
                    UserId = player.UserId,
                    PaymentPageId = (int)GetLong(request, "paymentPageId"),
                    PaymentOptionId = optionId,
                    SourceTypeId = (int)GetLong(request, "transactionSource"),
                    Status = "PENDING"
                };
                _transactions[transaction.Ticket] = transaction;
                return CommonResult(TransactionStatus(transaction));
            }
            if (route == "common/getTransactionStatus" || route == "common/updateTransaction")
            {
                if (!_transactions.TryGetValue(Get(request, "transaction_id") ?? string.Empty, out var transaction) || transaction.UserId != player.UserId)
                {
                    return CommonError(UnknownTransaction);
                }
                if (route == "common/updateTransaction" && transaction.Status == "PENDING")
                {
                    var token = Get(request, "purchaseToken");
                    if (token != null && _purchases.Remove(token))
                    {
                        transaction.Status = "COMPLETED";
                        player.Balance += PaymentOptions[transaction.PaymentOptionId].Coins;
                    }
                    else
                    {
                        transaction.Status = "FAILED";
                    }
                }
                return CommonResult(TransactionStatus(transaction));
            }
            if (route == "common/v3/cancelTransaction")
            {
                var pending = _transactions.Values.LastOrDefault(t => t.UserId == player.UserId && t.Status == "PENDING");
                if (pending == null)
                {
                    return CommonError(UnknownTransaction);
                }
                pending.Status = "CANCELED";
                return CommonResult(TransactionStatus(pending));
            }
            if (IsGiftCollectRoute(route))
            {
                return CollectGifts(player, route, request);
            }
            if (route == "piggybank/info")
            {
                return CommonResult(new { balance = player.PiggyBank, isPiggyBankPopupShown = false, goal = PiggyBankGoal, piggyCap = PiggyBankGoal * 2 });
            }
            if (route == "lobby/gamesInfo")
            {
                return GamesInfo();
            }
            if (route == "lobby/v2/features")
            {
                return FeaturesAsked(request);
            }
            return CommonError(UnknownCommand);
        }

        // A gift to each receiver the server knows (each gets it in its gifts and a message in its inbox).
        private string SendGift(Player sender, string type, Dictionary<string, string> request, DateTime now)
        {
            var giftType = int.TryParse(type, out var number) ? number : Array.IndexOf(new[] { "Coins", "Spins5", "Spins10", "UserBonus" }, type) + 1;
            var receiverIds = Get(request, "receiverIds") is string ids && ids.StartsWith("[")
                ? JsonNode.Parse(ids).AsArray().Select(n => n.ToString()).ToArray()
                : new string[0];
            Player.Gift first = null;
            foreach (var receiver in receiverIds.Where(id => id != sender.UserId).Select(id => _players.TryGetValue(id, out var p) ? p : null).Where(p => p != null))
            {
                var gift = new Player.Gift
                {
                    Id = _nextId++,
                    Token = NewToken(),
                    Type = giftType,
                    SenderId = sender.UserId,
                    SenderFirstName = Get(request, "firstName"),
                    SenderLastName = Get(request, "lastName"),
                    CreatedTs = new DateTimeOffset(now).ToUnixTimeSeconds()
                };
                receiver.Gifts.Add(gift);
                receiver.AddMessage(_nextId++, 6, now);
                first = first ?? gift;
            }
            return first == null ? CommonError(NoGiftReceivers) : CommonResult(new { couponId = first.Id, couponToken = first.Token });
        }

        private static double GiftValue(int type)
        {
            return type == 1 ? 1000 : type == 2 ? 5 : type == 3 ? 10 : 500;
        }

        private static object TransactionStatus(Transaction transaction)
        {
            return new
            {
                status = transaction.Status,
                transactionTicket = transaction.Ticket,
                transactionSourceTypeId = transaction.SourceTypeId,
                paymentPageId = transaction.PaymentPageId,
                paymentOptionId = transaction.PaymentOptionId,
                userId = transaction.UserId,
                cost = PaymentOptions[transaction.PaymentOptionId].Cost
            };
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
