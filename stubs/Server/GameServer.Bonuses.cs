// Stand-in for the game's servers, the bonus panel's bonuses past the hourly one (bonusservice/*): the mega bonus after
// four hourly collects (its wheel drawn from the MEGA_BONUS segments, paid at its collect, which starts the count again),
// the respin and golden spin bought after it, the lotto bonus once on every lotto day (its value times the drawn
// multiplier), and the lucky spin bought after a purchase (its coins times a multiplier drawn at its collect). collectBonus.do
// tells them apart by what the client sends: a lucky spin's bonusId, a mega spin's bonusType and bonusID, or SPECIAL_BONUS
// (the lotto drawn on its day, else the hourly bonus). The day's promotion (one a day, in turns) applies here
// and in the spin's experience.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const string SpecialBonusType = "SPECIAL_BONUS";
        public const string RespinMegaBonusType = "RESPIN_MEGABONUS";
        public const string GoldenSpinType = "GOLDEN_SPIN";
        public const string LottoBonusType = "LUCY_LOTTO_BONUS";
        public const string LuckySpinBonusType = "mgap_bonus";
        public const int MegaBonusAfter = 4;
        // values chosen where no file gives them: the golden spin's multiplier, the lotto's day (every fourth day, the
        // client counts three days up to it), its balls' multipliers, and the store's options for them (page * 10 + 1);
        // the lucky spin's six reel multipliers are the client's LuckySpinApiStub's
        public const int GoldenSpinMultiplier = 3;
        public const int LottoBonusEvery = 4;
        public static readonly double[] LottoMultipliers = { 1, 2, 3, 5, 10 };
        public static readonly double[] LuckySpinMultipliers = { 2, 3.5, 4, 4.5, 5, 10 };
        public const int LuckySpinPage = 8;
        public const int RespinPage = 5;
        public const int GoldenSpinPage = 4;
        public const int LuckySpinOption = 81;
        public const int RespinOption = 51;
        public const int GoldenSpinOption = 41;

        // The day's promotions in turns (GamePromotion's ids): double experience, the turbo hourly bonus (half its
        // period), the hourly bonus's double coins.
        public const int MultiplyXpPromotion = 1;
        public const int TurboSpecialBonusPromotion = 8;
        public const int MultiplySpecialBonusPromotion = 24;
        public static readonly int[] DayPromotions = { MultiplyXpPromotion, TurboSpecialBonusPromotion, MultiplySpecialBonusPromotion };
        public const double PromotionMultiplier = 2;

        private readonly Dictionary<string, BonusState> _bonusStates = new Dictionary<string, BonusState>();

        private class BonusState
        {
            // hourly collects since the last mega bonus
            public int Counter;
            public MegaSpin Spin;
            // a respin or golden spin paid for and not yet spun
            public string PaidSpin;
            // the lotto day the player collected last
            public DateTime LottoCollected;
            public LottoSpin Lotto;
            // the coins and cost of the last purchase that added coins (what a lucky spin bought after it multiplies)
            public double PurchaseCoins;
            public double PurchaseCost;
            public readonly List<LuckySpin> LuckySpins = new List<LuckySpin>();
        }

        private class MegaSpin
        {
            public long BonusId;
            public string Type;
            public int WinId;
            public double Value;
        }

        private class LottoSpin
        {
            public DateTime Day;
            public double Value;
            public int SelectedIndex;
        }

        private class LuckySpin
        {
            public long BonusId;
            public string Transaction;
            public double Amount;
            public double Cost;
            public DateTime BoughtAt;
            public bool Collected;
        }

        public static int DayPromotion(DateTime now)
        {
            return DayPromotions[(int)(now.Date - DateTime.MinValue.Date).TotalDays % DayPromotions.Length];
        }

        public static bool IsLottoDay(DateTime now)
        {
            return (int)(now.Date - DateTime.MinValue.Date).TotalDays % LottoBonusEvery == LottoBonusEvery - 1;
        }

        private BonusState StateOf(Player player)
        {
            if (!_bonusStates.TryGetValue(player.UserId, out var state))
            {
                state = _bonusStates[player.UserId] = new BonusState();
            }
            return state;
        }

        private static bool LottoActive(BonusState state, DateTime now) => IsLottoDay(now) && state.LottoCollected != now.Date;

        // The start of the player's next lotto day (today's while it is open).
        private static DateTime NextLottoDay(BonusState state, DateTime now)
        {
            var day = now.Date;
            while (!IsLottoDay(day) || state.LottoCollected == day)
            {
                day = day.AddDays(1);
            }
            return day;
        }

        private object BonusInfo(Player player, DateTime now)
        {
            var state = StateOf(player);
            return new
            {
                specialBonusCounter = state.Counter,
                timeToNextBonus = player.SecondsToBonus(now),
                lottoActive = LottoActive(state, now),
                timeToLottoBonus = Seconds(NextLottoDay(state, now) - now),
                timeToDisableLottoBonus = Seconds(NextLottoDay(state, now).AddDays(1) - now),
                recentPayer = player.IsPayer
            };
        }

        private static int Seconds(TimeSpan time) => Math.Max(0, (int)Math.Ceiling(time.TotalSeconds));

        // The bonus service's calls past the hourly one (null: not one of them).
        private string Bonuses(Player player, string method, Dictionary<string, string> request, DateTime now)
        {
            var state = StateOf(player);
            var type = Get(request, "bonusType") ?? MegaBonusType;
            switch (method)
            {
                case "getMegaBonusValues.do":
                    return Json(new { code = 0, result = MegaBonusValues(player, type, type == GoldenSpinType ? GoldenSpinMultiplier : 1) });
                case "spinMegaBonus.do":
                    var ready = type == MegaBonusType ? state.Counter == MegaBonusAfter && player.SecondsToBonus(now) == 0 : state.PaidSpin == type;
                    if (!ready)
                    {
                        return Json(new { code = BonusNotReady });
                    }
                    if (state.Spin?.Type != type)
                    {
                        var segments = MegaSegments(player, type);
                        var winId = new Random(Seed(player.UserId + ":mega:" + _nextId)).Next(segments.Length);
                        state.Spin = new MegaSpin { BonusId = _nextId++, Type = type, WinId = winId, Value = segments[winId] };
                    }
                    return Json(new
                    {
                        code = 0,
                        result = new
                        {
                            totalAmount = state.Spin.Value,
                            megaBonusAmount = state.Spin.Value,
                            likeBonusAmount = 0.0,
                            friendsBonusAmount = 0.0,
                            winId = state.Spin.WinId,
                            bonusId = state.Spin.BonusId
                        }
                    });
                case "needRecover.do":
                    return Json(new { code = 0, result = new { needRecover = state.PaidSpin != null, bonusType = state.PaidSpin ?? MegaBonusType } });
                case "spinBonus.do":
                    if (type != LottoBonusType || !LottoActive(state, now))
                    {
                        return Json(new { code = BonusNotReady });
                    }
                    if (state.Lotto == null || state.Lotto.Day != now.Date)
                    {
                        state.Lotto = new LottoSpin
                        {
                            Day = now.Date,
                            Value = Player.HourlyBonus * player.Level,
                            SelectedIndex = new Random(Seed(player.UserId + ":lotto:" + now.Date.Ticks)).Next(LottoMultipliers.Length)
                        };
                    }
                    return Json(new
                    {
                        code = 0,
                        result = new { bonusValue = state.Lotto.Value, multipliersBonusInfo = new { multipliers = LottoMultipliers, selectedIndex = state.Lotto.SelectedIndex } }
                    });
                case "getBonusValues.do":
                    var bought = state.LuckySpins.FirstOrDefault(s => s.Transaction == Get(request, "uniqueId"));
                    if (bought == null)
                    {
                        return Json(new { code = BonusNotReady });
                    }
                    return Json(new { code = 0, result = new { bonusId = bought.BonusId, bonusValues = LuckySpinMultipliers } });
                case "getUserBonuses.do":
                    return Json(new
                    {
                        code = 0,
                        result = state.LuckySpins.Where(s => !s.Collected).Select(s => new
                        {
                            bonusId = s.BonusId,
                            bonusType = LuckySpinBonusType,
                            bonusActiveFromTs = new DateTimeOffset(s.BoughtAt).ToUnixTimeSeconds(),
                            bonusActiveToTs = new DateTimeOffset(s.BoughtAt.AddDays(1)).ToUnixTimeSeconds(),
                            bonusValue = 0.0,
                            bonusInfo = new { origTransactionAmount = s.Amount, origTransactionCost = s.Cost, multipliers = LuckySpinMultipliers }
                        }).ToArray()
                    });
                default:
                    return null;
            }
        }

        // The wheel's values: the hourly bonus's times 1 to the top multiplier (the golden spin's times its multiplier).
        private static double[] MegaSegments(Player player, string type)
        {
            return Enumerable.Range(1, MegaBonusTopMultiplier)
                .Select(i => Player.HourlyBonus * player.Level * i * (type == GoldenSpinType ? GoldenSpinMultiplier : 1)).ToArray();
        }

        // The wheel as getMegaBonusValues.do and the bonus settings answer it.
        private static object MegaBonusValues(Player player, string type, int bonusMultiplier)
        {
            var segments = MegaSegments(player, type);
            return new
            {
                bonusMultiplier,
                segments = segments.Select((value, i) => new { value, i }).ToDictionary(s => (s.i + 1).ToString(), s => s.value),
                totalMaxMegaBonusValue = segments.Max()
            };
        }

        private string CollectBonus(Player player, Dictionary<string, string> request, DateTime now)
        {
            var state = StateOf(player);
            if (Get(request, "bonusId") != null)
            {
                var spin = state.LuckySpins.FirstOrDefault(s => s.BonusId == GetLong(request, "bonusId"));
                if (spin == null || spin.Collected)
                {
                    return Json(new { code = BonusNotReady });
                }
                var random = new Random(Seed(player.UserId + ":lucky:" + spin.BonusId));
                var index = random.Next(LuckySpinMultipliers.Length);
                // the purchase's coins are already paid: the spin adds the rest of its multiple
                var won = spin.Amount * (LuckySpinMultipliers[index] - 1);
                spin.Collected = true;
                player.Balance += won;
                return Json(new
                {
                    code = 0,
                    result = new
                    {
                        bonusId = spin.BonusId,
                        bonusValue = won,
                        bonusType = LuckySpinBonusType,
                        bonusOperationStatus = "COLLECTED",
                        balance = player.Balance,
                        bonusInfo = new
                        {
                            mgapId = index,
                            origTransactionAmount = spin.Amount,
                            winMultiplier = LuckySpinMultipliers[index],
                            // the three rows each of the three reels stops on, as symbols 1 to 5
                            reelsConfiguration = Enumerable.Range(0, 3).Select(reel => Enumerable.Range(0, 3).Select(row => random.Next(1, 6)).ToArray()).ToArray(),
                            srPoints = 0
                        }
                    }
                });
            }
            if (Get(request, "bonusType") is string type && type != SpecialBonusType)
            {
                if (state.Spin == null || state.Spin.Type != type || state.Spin.BonusId != GetLong(request, "bonusID"))
                {
                    return Json(new { code = BonusNotReady });
                }
                var spin = state.Spin;
                state.Spin = null;
                player.Balance += spin.Value;
                if (type == MegaBonusType)
                {
                    state.Counter = 0;
                    player.NextBonusAt = now + HourlyPeriod(now);
                }
                else
                {
                    state.PaidSpin = null;
                }
                return Json(new
                {
                    code = 0,
                    result = new
                    {
                        bonusId = spin.BonusId,
                        bonusValue = spin.Value,
                        bonusType = type,
                        bonusOperationStatus = "COLLECTED",
                        balance = player.Balance,
                        bonusInfo = new { specialBonusCounter = state.Counter, timeToNextBonus = player.SecondsToBonus(now) },
                        respinAvailable = type == MegaBonusType
                    }
                });
            }
            // the lotto drawn on its day, else the hourly bonus (not once the mega bonus is due)
            var lotto = LottoActive(state, now) && state.Lotto?.Day == now.Date;
            if (player.SecondsToBonus(now) > 0 || !lotto && state.Counter == MegaBonusAfter)
            {
                return Json(new { code = BonusNotReady, result = new { balance = player.Balance, bonusInfo = BonusInfo(player, now), bonusOperationStatus = "NOT_READY" } });
            }
            double value;
            if (lotto)
            {
                value = state.Lotto.Value * LottoMultipliers[state.Lotto.SelectedIndex];
                state.Lotto = null;
                state.LottoCollected = now.Date;
            }
            else
            {
                value = Bonanza(player, Player.HourlyBonus * player.Level * (DayPromotion(now) == MultiplySpecialBonusPromotion ? PromotionMultiplier : 1), now);
                state.Counter++;
            }
            player.Balance += value;
            player.NextBonusAt = now + HourlyPeriod(now);
            return Json(new
            {
                code = 0,
                result = new { balance = player.Balance, bonusId = player.NextBonusAt.Ticks, bonusInfo = BonusInfo(player, now), bonusOperationStatus = "COLLECTED", bonusType = lotto ? LottoBonusType : "HOURLY", bonusValue = value }
            });
        }

        private TimeSpan HourlyPeriod(DateTime now)
        {
            return DayPromotion(now) == TurboSpecialBonusPromotion ? TimeSpan.FromTicks(Player.HourlyBonusPeriod.Ticks / 2) : Player.HourlyBonusPeriod;
        }

        // The experience a bet gives: its value, times the day's experience promotion.
        private static double Experience(double totalBet, DateTime now)
        {
            return totalBet * (DayPromotion(now) == MultiplyXpPromotion ? PromotionMultiplier : 1);
        }

        // A completed purchase: one of coins, or a bonus's option: the lucky spin to play, or the respin or golden spin to spin.
        private void BonusPaid(Player player, int optionId, string transaction, double cost, double coins)
        {
            var state = StateOf(player);
            if (coins > 0)
            {
                state.PurchaseCoins = coins;
                state.PurchaseCost = cost;
            }
            if (optionId == LuckySpinOption)
            {
                state.LuckySpins.Add(new LuckySpin { BonusId = _nextId++, Transaction = transaction, Amount = state.PurchaseCoins, Cost = state.PurchaseCost, BoughtAt = Clock() });
            }
            else if (optionId == RespinOption || optionId == GoldenSpinOption)
            {
                state.PaidSpin = optionId == RespinOption ? RespinMegaBonusType : GoldenSpinType;
            }
        }
    }
}
