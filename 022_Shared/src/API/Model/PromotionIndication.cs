/*
 * Defines the indication strings that promotions carry and, for each promotion, which of those
 * strings the client supports. Each GamePromotion in SupportedPromotionIndicationsData gets a
 * PromotionIndicationsData. Its Lobby list holds the lobby strings, its optional Other list holds
 * extra ones, and All merges the two. HasSupportedUiIndication checks one promotion/string pair
 * against All. PromotionsRepository uses it to decide whether a promotion that is present also
 * counts as enabled for a given indicator. All matching is an exact, case-sensitive comparison of
 * these string values.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Promotions.Model
{
    public static partial class PromotionIndications
    {
        /// <summary>
        /// Listed only as the Other entry of PiggyMoreCoins, so it is in that promotion's All list
        /// but not in its Lobby list.
        /// </summary>
        public const string BadgeOnPiggyPopup = "badge_on_piggy_popup";
        /// <summary>
        /// Also returned by PromotionSharing as the promo URL value for the CollectAll promotion.
        /// </summary>
        public const string CollectAll = "collect_all";
        /// <summary>
        /// Each of these two values is the single lobby entry of its own ChooseYourPromo promotion.
        /// </summary>
        public const string ChooseYourPromoMgap = "cyp_mgap";
        public const string ChooseYourPromoPiggy = "cyp_piggy";
        /// <summary>
        /// DoubleBoom pairs this lobby string with LevelUpShieldIndicator as its Other entry, the
        /// same layout as LevelBlast.
        /// </summary>
        public const string DoubleBoom = "double_boom";
        public const string DoubleFreeCoinsGift = "double_free_coins_gift";
        public const string DoubleWhiteWedges = "double_white_wedges";
        public const string GetMore = "get_more";
        public const string HigherMaxBet = "higher_max_bet";
        public const string JumboFreeCoins = "jumbo_free_coins";
        public const string JumboFreeGifts = "jumbo_free_gifts";
        public const string JumboFreeSpins = "jumbo_free_spins";
        public const string LevelBlast = "level_blast";
        public const string LevelBump = "level_bump";
        /// <summary>
        /// Shared by LevelBlast and DoubleBoom as their only Other entry, so
        /// HasSupportedUiIndication accepts it for either promotion and rejects it for all others.
        /// </summary>
        public const string LevelUpShieldIndicator = "level_up_shield_indicator";
        public const string LuckySpin = "lucky_spin";
        public const string MultiplyLucyGift = "multiply_lucy_gift";
        public const string MultiplySr = "multiply_sr";
        public const string MultiplySp = "multiply_sp";
        /// <summary>
        /// MultiplySpecialBonus lists this value and the personal and VIP variants below, all three
        /// as lobby strings.
        /// </summary>
        public const string MultiplySpecialBonus = "multiply_special_bonus";
        public const string MultiplySpecialBonusPersonal = "personal_multiply_special_bonus";
        public const string MultiplySpecialBonusVIP = "vip_multiply_special_bonus";
        /// <summary>
        /// MultiplyXp lists both this value and the VIP variant below as lobby strings.
        /// </summary>
        public const string MultiplyXp = "multiply_xp";
        public const string MultiplyXpVIP = "vip_xp";
        /// <summary>
        /// PiggyMoreCoins accepts either of these two values in its lobby list.
        /// </summary>
        public const string PiggyHappyDay = "piggy_happy_day";
        public const string PiggyHappyHour = "piggy_happy_hour";
        public const string PiggySeed = "piggy_seed";
        public const string PremiumLottoMultiplyAll = "premium_lotto_multiply_all";
        public const string PremiumLottoMultiplyPremium = "premium_lotto_multiply_premium";
        public const string PtuGames = "ptu_games";
        /// <summary>
        /// Sale lists both this value and Special as lobby strings, and Special appears under no
        /// other promotion.
        /// </summary>
        public const string Sale = "sale";
        public const string Special = "special";
        public const string ShareFromUi = "share_from_ui";
        public const string StatusBoost = "status_boost";
        public const string Tournamania = "tournamania";
        public const string TurboSpecialBonus = "turbo_special_bonus";
        /// <summary>
        /// Also returned by PromotionSharing as the promo URL value for TwoWhiteWedges.
        /// </summary>
        public const string TwoWhiteWedges = "two_white_wedges";
        public const string WallFeed = "wall_feed";
        /// <summary>
        /// Stored in the table under GamePromotion.DailySoreBonus.
        /// </summary>
        public const string DailyStoreBonus = "daily_store_bonus";
        /// <summary>
        /// Code matches the string values here, not the constant names. PromotionSharing sends its
        /// own fixed promo value for both mystery gift promotions instead of these two constants.
        /// </summary>
        public const string MysteryGiftInGameMultiplier = "mystery_bonus_in_game_multiplier";
        public const string MysteryGiftWinMultiplier = "mystery_bonus_win_multiplier";
        public const string MegaBonusFriendsMultiplier = "mega_bonus_friends_multiplier";
        /// <summary>
        /// BlackWedgeMultiplier accepts any of these three values as a lobby string.
        /// </summary>
        public const string BlackWedgeMultiplier = "black_wedge_multiplier";
        public const string BlackWedgeMultiplierVip = "black_wedge_multiplier_vip";
        public const string BlackWedgeMultiplierOnGoldenSpin = "black_wedge_multiplier_golden_spin";

        /// <summary>
        /// A promotion missing from this table has no supported indication, so
        /// HasSupportedUiIndication returns false for it whatever string is passed. Most entries
        /// hold a single lobby string. MultiplyXp, Sale and PiggyMoreCoins hold two, and
        /// BlackWedgeMultiplier and MultiplySpecialBonus hold three. Only LevelBlast, DoubleBoom
        /// and PiggyMoreCoins add an Other list.
        /// </summary>
        public static readonly Dictionary<GamePromotion, PromotionIndicationsData> SupportedPromotionIndicationsData =
            new Dictionary<GamePromotion, PromotionIndicationsData>
            {
                {
                    GamePromotion.MultiplyXp,
                    new PromotionIndicationsData(
                        new[]
                        {
                            MultiplyXp,
                            MultiplyXpVIP
                        })
                },
                {
                    GamePromotion.LevelBlast,
                    new PromotionIndicationsData(
                        new[] {LevelBlast},
                        new[] {LevelUpShieldIndicator})
                },
                {
                    GamePromotion.DoubleBoom,
                    new PromotionIndicationsData(
                        new[] {DoubleBoom},
                        new[] {LevelUpShieldIndicator})
                },
                {
                    GamePromotion.TwoWhiteWedges,
                    new PromotionIndicationsData(
                        new[] {TwoWhiteWedges})
                },
                {
                    GamePromotion.DoubleFreeCoinsGift,
                    new PromotionIndicationsData(
                        new[] {DoubleFreeCoinsGift})
                },
                {
                    GamePromotion.MultiplyLucyGift,
                    new PromotionIndicationsData(
                        new[] {MultiplyLucyGift})
                },
                {
                    GamePromotion.JumboFreeSpins,
                    new PromotionIndicationsData(
                        new[] {JumboFreeSpins})
                },
                {
                    GamePromotion.TurboSpecialBonus,
                    new PromotionIndicationsData(
                        new[] {TurboSpecialBonus})
                },
                {
                    GamePromotion.WallFeed,
                    new PromotionIndicationsData(
                        new[] {WallFeed})
                },
                {
                    GamePromotion.MultiplySr,
                    new PromotionIndicationsData(
                        new[] {MultiplySr})
                },
                {
                    GamePromotion.LevelBump,
                    new PromotionIndicationsData(
                        new[] {LevelBump})
                },
                {
                    GamePromotion.DoubleWhiteWedges,
                    new PromotionIndicationsData(
                        new[] {DoubleWhiteWedges})
                },
                {
                    GamePromotion.BlackWedgeMultiplier,
                    new PromotionIndicationsData(
                        new[] {BlackWedgeMultiplier, BlackWedgeMultiplierVip, BlackWedgeMultiplierOnGoldenSpin})
                },
                {
                    GamePromotion.PiggySeed,
                    new PromotionIndicationsData(
                        new[] {PiggySeed})
                },
                {
                    GamePromotion.StatusBoost,
                    new PromotionIndicationsData(
                        new[] {StatusBoost})
                },
                {
                    GamePromotion.HigherMaxBet,
                    new PromotionIndicationsData(
                        new[] {HigherMaxBet})
                },
                {
                    GamePromotion.Tournamania,
                    new PromotionIndicationsData(
                        new[] {Tournamania})
                },
                {
                    GamePromotion.Sale,
                    new PromotionIndicationsData(
                        new[] {Sale, Special})
                },
                {
                    GamePromotion.PtuGames,
                    new PromotionIndicationsData(
                        new[] {PtuGames})
                },
                {
                    GamePromotion.MultiplySp,
                    new PromotionIndicationsData(
                        new[] {MultiplySp})
                },
                {
                    GamePromotion.JumboFreeCoins,
                    new PromotionIndicationsData(
                        new[] {JumboFreeCoins})
                },
                {
                    GamePromotion.JumboFreeGifts,
                    new PromotionIndicationsData(
                        new[] {JumboFreeGifts})
                },
                {
                    GamePromotion.ShareFromUi,
                    new PromotionIndicationsData(
                        new[] {ShareFromUi})
                },
                {
                    GamePromotion.PiggyMoreCoins,
                    new PromotionIndicationsData(
                        new[] {PiggyHappyDay, PiggyHappyHour},
                        new[] {BadgeOnPiggyPopup})
                },
                {
                    GamePromotion.MultiplySpecialBonus,
                    new PromotionIndicationsData(
                        new[]
                        {
                            MultiplySpecialBonus,
                            MultiplySpecialBonusPersonal,
                            MultiplySpecialBonusVIP
                        })
                },
                {
                    GamePromotion.LuckySpin,
                    new PromotionIndicationsData(
                        new[] {LuckySpin})
                },
                {
                    GamePromotion.CollectAll,
                    new PromotionIndicationsData(
                        new[] {CollectAll})
                },
                {
                    GamePromotion.LottoPremiumMultiplyAll,
                    new PromotionIndicationsData(
                        new[] {PremiumLottoMultiplyAll})
                },
                {
                    GamePromotion.LottoPremiumMultiplyPremium,
                    new PromotionIndicationsData(
                        new[] {PremiumLottoMultiplyPremium})
                },
                {
                    GamePromotion.GetMore,
                    new PromotionIndicationsData(
                        new[] {GetMore})
                },
                {
                    GamePromotion.MysteryGiftInGameMultiplier,
                    new PromotionIndicationsData(
                        new[] {MysteryGiftInGameMultiplier})
                },
                {
                    GamePromotion.MysteryGiftWinMultiplier,
                    new PromotionIndicationsData(
                        new[] {MysteryGiftWinMultiplier})
                },
                {
                    GamePromotion.DailySoreBonus,
                    new PromotionIndicationsData(
                    new [] {DailyStoreBonus})
                },
                {
                    GamePromotion.MegaBonusFriendsMultiplier,
                    new PromotionIndicationsData(
                        new [] { MegaBonusFriendsMultiplier})
                },
                {
                    GamePromotion.ChooseYourPromoMgap,
                    new PromotionIndicationsData(
                        new [] { ChooseYourPromoMgap})
                },
                {
                    GamePromotion.ChooseYourPromoPiggy,
                    new PromotionIndicationsData(
                        new [] { ChooseYourPromoPiggy})
                },
            };

        /// <summary>
        /// Example: (PiggyMoreCoins, "badge_on_piggy_popup") is true through the Other list.
        /// (PiggyMoreCoins, "piggy_seed") is false, because that string belongs to PiggySeed. A
        /// null indication matches nothing, since no list here contains null.
        /// </summary>
        public static bool HasSupportedUiIndication(GamePromotion promotion, string promotionIndication)
        {
            PromotionIndicationsData data;

            return SupportedPromotionIndicationsData.TryGetValue(promotion, out data)
                   && data.All.Any(pi => pi == promotionIndication);
        }
    }

    /// <summary>
    /// Groups the accepted indication strings of one promotion into lobby strings, other strings,
    /// and their combination.
    /// </summary>
    public class PromotionIndicationsData
    {
        public readonly string[] Lobby;
        public readonly string[] Other;
        public readonly string[] All;

        public PromotionIndicationsData(string[] lobby, string[] other = null)
        {
            Lobby = lobby;
            // Other stays null when the argument is omitted, so readers of this field must allow
            // for null. All is the list that covers both groups.
            Other = other;

            // With no Other list, All is the same array instance as Lobby, not a copy.
            All = Lobby;
            if (Other != null)
            {
                // Union keeps first-seen order and drops duplicates, so a string present in both
                // lists appears once. Example: Lobby [PiggyHappyDay, PiggyHappyHour] and Other
                // [BadgeOnPiggyPopup] give All with those three, in that order.
                All = All.Union(Other).ToArray();
            }
        }
    }
}
