// Stand-in for the game's servers, the store (LobbyApi's payment calls): the payment pages, the transactions and the piggy
// bank. A transaction completes (its coins added, the player a payer) only when the purchase the client sends for it
// (Google Play's signed data) holds a token the store issued (RegisterPurchase: billing answers unpaid unless a test's
// own call bought something) for the option's product; else it fails with the status the client reads as a failed receipt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const int CoinsPage = 1;
        public const int BreakPiggyBankPage = 7;
        public const int PiggyBankOption = 7;
        public const long UnknownTransaction = -30;
        public const long UnknownPaymentOption = -31;
        public const double PiggyBankGoal = 50000;

        // The store's options: the coins page's six packages (coins, price, product), and the piggy bank's break.
        public static readonly Dictionary<int, PaymentOption> PaymentOptions = new Dictionary<int, PaymentOption>
        {
            { 1, new PaymentOption(10000, 0.99, "coins_pack_1") }, { 2, new PaymentOption(50000, 4.99, "coins_pack_2") },
            { 3, new PaymentOption(120000, 9.99, "coins_pack_3") }, { 4, new PaymentOption(260000, 19.99, "coins_pack_4") },
            { 5, new PaymentOption(700000, 49.99, "coins_pack_5") }, { 6, new PaymentOption(1500000, 99.99, "coins_pack_6") },
            { PiggyBankOption, new PaymentOption(0, 4.99, "piggy_bank_break") },
            // the bonuses' options: the lucky spin, the mega bonus's respin and golden spin (their coins come from the bonus)
            { LuckySpinOption, new PaymentOption(0, 1.99, "lucky_spin") }, { RespinOption, new PaymentOption(0, 1.99, "mega_bonus_respin") },
            { GoldenSpinOption, new PaymentOption(0, 4.99, "mega_bonus_golden_spin") }
        };

        public class PaymentOption
        {
            public readonly double Coins;
            public readonly double Cost;
            public readonly string Product;

            public PaymentOption(double coins, double cost, string product)
            {
                Coins = coins;
                Cost = cost;
                Product = product;
            }
        }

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
            public string Product;
            public double Cost;
            // the coins it adds (the piggy bank's break adds the piggy as it is then)
            public Func<Player, double> Coins;
            // what else it gives (a machine's unlock, a booster; the piggy bank's break empties the piggy)
            public Action<Player> Provide;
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

        // The store's, the piggy bank's and the offers' routes (null: not one of them).
        private string Store(Player player, string route, Dictionary<string, string> request)
        {
            if (route.StartsWith("common/paymentPage/"))
            {
                return PaymentPage(player, route.Substring("common/paymentPage/".Length).Split('/'), request);
            }
            if (route == "common/v2/createTransaction")
            {
                if (BoosterTransaction(player, request) is string boosterTransaction)
                {
                    return boosterTransaction;
                }
                var optionId = (int)GetLong(request, "paymentOptionId");
                if (IsUnlockOption(optionId))
                {
                    return UnlockTransaction(player, optionId, request);
                }
                if (!PaymentOptions.ContainsKey(optionId) || optionId == PiggyBankOption && !HoldsPiggyBankToken(player, request))
                {
                    return CommonError(UnknownPaymentOption);
                }
                // a respin or golden spin is sold again only once the one paid for is spun and collected
                if ((optionId == RespinOption || optionId == GoldenSpinOption) && StateOf(player).PaidSpin != null)
                {
                    return CommonResult(new { status = "MONETIZATION_FEATURE_ALREADY_PURCHASED" });
                }
                var option = PaymentOptions[optionId];
                var transaction = NewTransaction(player, optionId, option.Product, option.Cost, p => OptionCoins(p, optionId));
                if (optionId == PiggyBankOption)
                {
                    transaction.Provide = p => { p.PiggyBank = 0; p.PiggyBankToken = null; };
                }
                return TransactionCreated(transaction, request);
            }
            if (route == "common/getTransactionStatus" || route == "common/updateTransaction")
            {
                if (!_transactions.TryGetValue(Get(request, "transaction_id") ?? string.Empty, out var transaction) || transaction.UserId != player.UserId)
                {
                    return CommonError(UnknownTransaction);
                }
                if (route == "common/updateTransaction" && transaction.Status == "IN_PROCESS")
                {
                    Complete(player, transaction, Get(request, "signedData"));
                }
                else if (route == "common/updateTransaction" && transaction.Status == "OK")
                {
                    return CommonResult(TransactionStatus(transaction, "ALREADY_PROVIDED"));
                }
                return CommonResult(TransactionStatus(transaction, transaction.Status));
            }
            if (route == "common/v3/cancelTransaction")
            {
                var pending = _transactions.Values.LastOrDefault(t => t.UserId == player.UserId && t.Status == "IN_PROCESS");
                if (pending == null)
                {
                    return CommonError(UnknownTransaction);
                }
                pending.Status = "CANCELED";
                return CommonResult(TransactionStatus(pending, pending.Status));
            }
            if (route == "piggybank/info")
            {
                return CommonResult(new { balance = player.PiggyBank, isPiggyBankPopupShown = player.PiggyBankPopupShown, goal = PiggyBankGoal, piggyCap = PiggyBankGoal * 2 });
            }
            if (route == "piggybank/paymentToken")
            {
                // an empty piggy has no break to sell: no token, so neither its page nor its transaction is given
                player.PiggyBankToken = player.PiggyBank > 0 ? NewToken() : null;
                return CommonResult(new { token = player.PiggyBankToken });
            }
            if (route == "piggybank/popupShown")
            {
                player.PiggyBankPopupShown = true;
                return CommonResult(new { });
            }
            return Offers(player, route);
        }

        // common/paymentPage/{page type}/{screen resolution}/{payment methods}: the coins page's packages, or the piggy bank's
        // break (for the piggy's payment token only).
        private string PaymentPage(Player player, string[] parts, Dictionary<string, string> request)
        {
            var pageType = parts.Length > 0 && int.TryParse(parts[0], out var type) ? type : 0;
            if (pageType == BoostersPage)
            {
                return BoosterOffers(player);
            }
            if (pageType == UnlockMachinePage)
            {
                return UnlockMachinePageAnswer(player);
            }
            if (pageType == BreakPiggyBankPage && !HoldsPiggyBankToken(player, request))
            {
                return CommonError(UnknownPaymentOption);
            }
            var options = pageType == CoinsPage ? PaymentOptions.Keys.Where(id => PaymentOptions[id].Coins > 0)
                : pageType == BreakPiggyBankPage ? new[] { PiggyBankOption }
                : pageType == LuckySpinPage ? new[] { LuckySpinOption }
                : pageType == RespinPage ? new[] { RespinOption }
                : pageType == GoldenSpinPage ? new[] { GoldenSpinOption }
                : Enumerable.Empty<int>();
            return PaymentPageResult(player, pageType, options.Select(id => new
            {
                optionId = id,
                // the lucky spin's: the top multiplier its spin draws from
                quantity = id == LuckySpinOption ? LuckySpinMultipliers.Last() : OptionCoins(player, id),
                basicCoins = OptionCoins(player, id),
                cost = PaymentOptions[id].Cost,
                mobileProductName = PaymentOptions[id].Product,
                skuData = new { id, name = PaymentOptions[id].Product, pageType = pageType.ToString() },
                defaultOption = id == 2
            }));
        }

        // A payment page with its options (each as the page's controller reads it).
        private static string PaymentPageResult(Player player, int pageType, IEnumerable<object> options)
        {
            return CommonResult(new
            {
                paymentPageType = pageType,
                paymentPageHash = pageType + ":" + player.UserId,
                paymentPage = new
                {
                    pageId = pageType,
                    status = "ACTIVE",
                    options = options.ToArray()
                }
            });
        }

        // The coins an option adds: the piggy bank's break adds the piggy as it is.
        private static double OptionCoins(Player player, int optionId)
        {
            return optionId == PiggyBankOption ? player.PiggyBank : PaymentOptions[optionId].Coins;
        }

        // Whether the request holds the piggy bank's payment token (an empty piggy has none).
        private static bool HoldsPiggyBankToken(Player player, Dictionary<string, string> request)
        {
            return player.PiggyBankToken != null && Get(request, "token") == player.PiggyBankToken;
        }

        private Transaction NewTransaction(Player player, int optionId, string product, double cost, Func<Player, double> coins)
        {
            var transaction = new Transaction
            {
                Ticket = (_nextId++).ToString(),
                UserId = player.UserId,
                PaymentOptionId = optionId,
                Product = product,
                Cost = cost,
                Coins = coins,
                Status = "IN_PROCESS"
            };
            _transactions[transaction.Ticket] = transaction;
            return transaction;
        }

        // A transaction created from the payment page and source the request names, answered as created.
        private string TransactionCreated(Transaction transaction, Dictionary<string, string> request)
        {
            transaction.PaymentPageId = (int)GetLong(request, "paymentPageId");
            transaction.SourceTypeId = (int)GetLong(request, "transactionSource");
            return CommonResult(TransactionStatus(transaction, "OK"));
        }

        // Google Play's signed purchase data names the product and its purchase token.
        private void Complete(Player player, Transaction transaction, string signedData)
        {
            var purchase = signedData != null && signedData.TrimStart().StartsWith("{") ? JsonNode.Parse(signedData).AsObject() : null;
            var token = purchase?["purchaseToken"]?.GetValue<string>();
            if (token == null || purchase["productId"]?.GetValue<string>() != transaction.Product || !_purchases.Remove(token))
            {
                transaction.Status = "RECEIPT_VALIDATION_FAILED";
                return;
            }
            transaction.Status = "OK";
            var coins = transaction.Coins(player);
            player.Balance += coins;
            transaction.Provide?.Invoke(player);
            player.IsPayer = true;
            player.LoyaltyPoints += transaction.Cost * LoyaltyPointsPerDollar;
            BonusPaid(player, transaction.PaymentOptionId, transaction.Ticket, transaction.Cost, coins);
        }

        private static object TransactionStatus(Transaction transaction, string status)
        {
            return new
            {
                status,
                transactionTicket = transaction.Ticket,
                transactionSourceTypeId = transaction.SourceTypeId,
                paymentPageId = transaction.PaymentPageId,
                paymentOptionId = transaction.PaymentOptionId,
                userId = transaction.UserId,
                cost = transaction.Cost
            };
        }
    }
}
