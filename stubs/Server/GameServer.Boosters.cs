// Stand-in for the game's servers, the boosters (goods/getActiveGoods.do and the store's page 11) and the data saver
// (common/dataSaverGet.do, dataSaverPost.do): a bought booster is active for its option's duration (bought again while
// active, it gets the duration added), and while the white-wedge bonanza is active its multiplier applies to the hourly
// bonus. The data saver keeps each player's data by its key (saverType).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const int BoostersPage = 11;
        public const int WhiteWedgeBonanza = 26;

        // The boosters page's options: the booster's sku id, its multiplier and duration, cost and product. values chosen:
        // no file gives them (the multiplier is BonanzaBooster's default)
        public static readonly Dictionary<int, BoosterOption> BoosterOptions = new Dictionary<int, BoosterOption>
        {
            { 261, new BoosterOption(WhiteWedgeBonanza, 2, TimeSpan.FromDays(1), 2.99, "bonanza_booster_1") },
            { 262, new BoosterOption(WhiteWedgeBonanza, 2, TimeSpan.FromDays(3), 6.99, "bonanza_booster_3") }
        };

        // Per user id: the boosters bought (by sku id: multiplier, end) and the data saver's data (by key).
        private readonly Dictionary<string, Dictionary<int, ActiveBooster>> _boosters = new Dictionary<string, Dictionary<int, ActiveBooster>>();
        private readonly Dictionary<string, Dictionary<string, string>> _savedData = new Dictionary<string, Dictionary<string, string>>();

        public class BoosterOption
        {
            public readonly int SkuId;
            public readonly double Multiplier;
            public readonly TimeSpan Duration;
            public readonly double Cost;
            public readonly string Product;

            public BoosterOption(int skuId, double multiplier, TimeSpan duration, double cost, string product)
            {
                SkuId = skuId;
                Multiplier = multiplier;
                Duration = duration;
                Cost = cost;
                Product = product;
            }
        }

        private class ActiveBooster
        {
            public double Multiplier;
            public DateTime Until;
        }

        private static bool IsGoodsRoute(string route)
        {
            return route.StartsWith("goods/") || route == "common/dataSaverGet.do" || route == "common/dataSaverPost.do";
        }

        // The active goods answer in the infrastructure server's plain form (by sku id); the data saver in the main server's.
        private string Goods(string route, Dictionary<string, string> request)
        {
            var player = SessionPlayer(request);
            var now = Clock();
            if (route == "goods/getActiveGoods.do")
            {
                if (player == null)
                {
                    return Json(new { code = InvalidSession });
                }
                var asked = (Get(request, "skuIds") ?? string.Empty).Split(',').Select(id => int.TryParse(id, out var skuId) ? skuId : 0).ToList();
                return Json(ActiveBoosters(player, now).Where(b => asked.Contains(b.Key)).ToDictionary(b => b.Key.ToString(), b => new
                {
                    skuId = b.Key,
                    additionalData = new { multiplier = b.Value.Multiplier, timeToFinish = (long)Math.Ceiling((b.Value.Until - now).TotalSeconds), levelLastDigit = 0 },
                    errorCode = 0
                }));
            }
            if (player == null)
            {
                return MainError(InvalidSession, "invalid session");
            }
            if (!_savedData.TryGetValue(player.UserId, out var saved))
            {
                saved = _savedData[player.UserId] = new Dictionary<string, string>();
            }
            var key = Get(request, "saverType") ?? string.Empty;
            switch (route)
            {
                case "common/dataSaverGet.do":
                    return MainResult(saved.TryGetValue(key, out var data) ? data : null);
                case "common/dataSaverPost.do":
                    saved[key] = Get(request, "data");
                    return MainResult(new { });
                default:
                    return MainError(UnknownCommand, "unknown command");
            }
        }

        // A bonus the bonanza names, multiplied while the player's bonanza is active.
        private double Bonanza(Player player, double value, DateTime now)
        {
            return ActiveBoosters(player, now).TryGetValue(WhiteWedgeBonanza, out var bonanza) ? value * bonanza.Multiplier : value;
        }

        private Dictionary<int, ActiveBooster> ActiveBoosters(Player player, DateTime now)
        {
            if (!_boosters.TryGetValue(player.UserId, out var boosters))
            {
                boosters = _boosters[player.UserId] = new Dictionary<int, ActiveBooster>();
            }
            foreach (var ended in boosters.Where(b => b.Value.Until <= now).Select(b => b.Key).ToList())
            {
                boosters.Remove(ended);
            }
            return boosters;
        }

        // Payment page 11: the boosters on sale, each option's booster and data as BuyBoostersController reads them.
        private string BoosterOffers(Player player)
        {
            return PaymentPageResult(player, BoostersPage, BoosterOptions.Select(option => new
            {
                optionId = option.Key,
                quantity = 1,
                basicCoins = 0,
                cost = option.Value.Cost,
                mobileProductName = option.Value.Product,
                skuData = new
                {
                    id = option.Value.SkuId,
                    name = option.Value.Product,
                    pageType = BoostersPage.ToString(),
                    data = new { duration = option.Value.Duration.TotalSeconds, multiplier = option.Value.Multiplier, levelLastDigit = 0 }
                },
                defaultOption = option.Key == BoosterOptions.Keys.First()
            }));
        }

        // A booster option's transaction (null: the option is not a booster's); completed as the store's are, it adds the booster.
        private string BoosterTransaction(Player player, Dictionary<string, string> request)
        {
            var optionId = (int)GetLong(request, "paymentOptionId");
            if (!BoosterOptions.TryGetValue(optionId, out var option))
            {
                return null;
            }
            var transaction = NewTransaction(player, optionId, option.Product, option.Cost, p => 0);
            transaction.Provide = p => AddBoughtBooster(p, option.SkuId, option.Multiplier, option.Duration);
            return TransactionCreated(transaction, request);
        }

        // A bought booster starts now, or an active one gets the duration added.
        private void AddBoughtBooster(Player player, int skuId, double multiplier, TimeSpan duration)
        {
            var now = Clock();
            var boosters = ActiveBoosters(player, now);
            boosters[skuId] = boosters.TryGetValue(skuId, out var active)
                ? new ActiveBooster { Multiplier = active.Multiplier, Until = active.Until + duration }
                : new ActiveBooster { Multiplier = multiplier, Until = now + duration };
        }
    }
}
