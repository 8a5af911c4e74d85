/*
 * Translates between the BonusTypeId enum and the string codes used for bonus types, through one
 * table read in both directions. ToString looks the enum value up by key and throws when it is
 * missing. ToBonusTypeId scans the table's values case-insensitively and falls back to Unknown.
 * NeedRecoveryResponse relies on the reverse direction to turn its bonusType string into an enum
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Bonuses.API.Models
{
    public static class BonusTypeIdConverter
    {
        /// <summary>
        /// Public so other code can use these codes directly; they are the same strings the table
        /// gives StoreBonus, MysteryGift and DrinksOnUs.
        /// </summary>
        public const string StoreBonus = "DAILY_STORE_BONUS";
        public const string MysteryGiftKey = "MYSTERY_BONUS";
        public const string DrinksOnUsKey = "DRINKS_ON_US_BONUS";

        /// <summary>
        /// Private codes used only by the table; SpecialBonusKey is shared by two enum values.
        /// </summary>
        private const string MegaBonusKey = "MEGA_BONUS";
        private const string SpecialBonusKey = "SPECIAL_BONUS";
        private const string GoldenSpinKey = "GOLDEN_SPIN";
        private const string LottoBonusKey = "LUCY_LOTTO_BONUS";
        private const string LottoBonusPremiumKey = "PREMIUM_LOTTO_BONUS";
        private const string LuckySpinKey = "MGAP";

        /// <summary>
        /// Forward table from enum value to code. Unknown maps to null, so ToString(Unknown)
        /// returns null and a null code maps back to Unknown. Entries built with nameof use the
        /// member name itself, such as "WelcomeBonus", and mixed-case codes such as "SilverLion"
        /// still match on the way back because that comparison ignores case. SpecialBonus and
        /// StarDice share one code, so the reverse lookup can return only one of them: whichever
        /// matching pair enumeration meets first. Any enum value left out of this table makes
        /// ToString throw.
        /// </summary>
        private static readonly Dictionary<BonusTypeId, string> Pairs = new Dictionary<BonusTypeId, string>
        {
            { BonusTypeId.Unknown, null },
            { BonusTypeId.Promotional, "PROMOTIONAL" },
            { BonusTypeId.ContestPrize, "CONTEST_PRIZE" },
            { BonusTypeId.Compensational, "COMPENSATION" },
            { BonusTypeId.MysteryGift, MysteryGiftKey },
            { BonusTypeId.Cashback, "CASHBACK" },
            { BonusTypeId.CashbackInitial, "CASHBACK_INITIAL" },
            { BonusTypeId.StampCards, "STAMP_CARDS" },
            { BonusTypeId.LucyBonus, "LUCY_BONUS" },
            { BonusTypeId.PollsGiftCoins, "POLLS_GIFT_COINS" },
            { BonusTypeId.JourneyBonus, "JOURNEY_BONUS" },
            { BonusTypeId.RegularDash, "CHALLENGES" },
            { BonusTypeId.BlastGameSmall, "BLAST_GAME_SMALL" },
            { BonusTypeId.BlastGameGrand, "BLAST_GAME_GRAND" },

            { BonusTypeId.DashBar, "DASH_BAR" },
            { BonusTypeId.SuperDash, "SUPER_DASH" },
            { BonusTypeId.GoldenBonus, "GOLDEN_BONUS" },
            { BonusTypeId.GeneralGift, "GENERAL_GIFT" },

            { BonusTypeId.GorillaCashback, "GORILLA_CASHBACK" },
            { BonusTypeId.PlayOnLowBet, "PLAY_ON_LOW_BET" },

            { BonusTypeId.SlotoCardsBingo, "SLOTOCARDS_BINGO" },
            { BonusTypeId.RewardedVideosBonus, "REWARDED_VIDEOS_BONUS" },
            { BonusTypeId.GenericRecovery, "GENERIC_RECOVERY" },
            { BonusTypeId.PachinkoWin, "PACHINKO_WIN" },
            { BonusTypeId.PachinkoDeluxeWin, "PACHINKO_DELUXE_WIN" },
            { BonusTypeId.LevelRush, "LEVEL_RUSH" },
            { BonusTypeId.Leprechaun, "LEPRECHAUN_CASHBACK" },
            { BonusTypeId.ClanBonus, "CLAN_BONUS" },
            { BonusTypeId.ClanTrade, "CLAN_TRADE" },
            { BonusTypeId.NewsFeed, "NEWS_FEED" },
            { BonusTypeId.Go4It, "GO_4_IT" },

            { BonusTypeId.MegaBonus, MegaBonusKey},
            { BonusTypeId.GoldenSpin, GoldenSpinKey },
            { BonusTypeId.PromotionJourneyBonus, "PROMOTION_JORNEY_BONUS" },
            { BonusTypeId.DrinksOnUs, DrinksOnUsKey },
            { BonusTypeId.DrinksOnUsExtra, "DRINKS_ON_US_EXTRA" },
            { BonusTypeId.WelcomeBonus, nameof(BonusTypeId.WelcomeBonus) },
            { BonusTypeId.HeroesLionMiniGame, nameof(BonusTypeId.HeroesLionMiniGame) },
            { BonusTypeId.StoreBonus, StoreBonus },
            { BonusTypeId.SpecialBonus, SpecialBonusKey },
            { BonusTypeId.StarDice, SpecialBonusKey },
            { BonusTypeId.LottoBonus, LottoBonusKey },
            { BonusTypeId.LottoBonusPremium, LottoBonusPremiumKey },
            { BonusTypeId.LuckySpin, LuckySpinKey },
            { BonusTypeId.BlastGameProgressiveJackpot, nameof(BonusTypeId.BlastGameProgressiveJackpot) },
            { BonusTypeId.PachinkoHeatWin, "PACHINKO_HEAT_WIN" },
            { BonusTypeId.PachinkoHeatDeluxeWin, "PACHINKO_HEAT_DELUXE_WIN" },
            { BonusTypeId.SocialLiftBonusReward, "SOCIAL_LIFT_BONUS_REWARD" },
            { BonusTypeId.MolezillaGameBonusReward, "MOLEZILLA_BONUS_REWARD" },
            { BonusTypeId.SlotoBossGameBonusReward, "SLOTO_BOSS_BONUS_REWARD" },
            { BonusTypeId.SlotoBossSagaBonusReward, "SLOTO_BOSS_SAGA_BONUS_REWARD" },
            { BonusTypeId.ClanChallengesMidReward, "CLAN_CHALLENGES_MID_REWARD" },
            { BonusTypeId.ClanChallengesFinalReward, "CLAN_CHALLENGES_FINAL_REWARD" },
            { BonusTypeId.ClanCards, "CLAN_CARDS" },
            { BonusTypeId.ClansTournamentsReward, "CLANS_TOURNAMENTS_REWARD" },
            { BonusTypeId.DailyTreatBonus, "MY_DAILY_TREAT" },
            { BonusTypeId.Trophies, "TROPHIES" },
            { BonusTypeId.AccountManagerReward, "ACCOUNT_MANAGER_REWARD" },
            { BonusTypeId.FinishedSetBonus, "FINISHED_SET_BONUS" },
            { BonusTypeId.FinishedAlbumBonus, "FINISHED_ALBUM_BONUS" },
            { BonusTypeId.Wos, "WOS" },
            { BonusTypeId.SilverLionV2TapGame, "SilverLion" },
            { BonusTypeId.SlotoBucksReward, "SLOTO_BUCKS_REWARD" },
            { BonusTypeId.ShinyExternalGameCards, "SHINY_EXTERNAL_GAME_CARDS" },
            { BonusTypeId.CasinoGuardReward, "CASINO_GUARD_REWARD" },
            { BonusTypeId.WhammyMinigameReward, "WHAMMY_MINIGAME_REWARD" },
            { BonusTypeId.XHunt, "XHUNT" },
            { BonusTypeId.Migration, "MIGRATION" },
            { BonusTypeId.SlotoShow, "SLOTO_SHOW" },
            { BonusTypeId.SweetToothPowerUp, nameof(BonusTypeId.SweetToothPowerUp) },
            { BonusTypeId.SlotoHeroesBonusReward, "SLOTO_HEROES_BONUS" },
            { BonusTypeId.Auctions, "AUCTIONS" },
            { BonusTypeId.ShinyShowMiniGame, "SHINY_SHOW_MINI_GAME" },
            { BonusTypeId.LevelRushRally, "LEVEL_RUSH_RALLY" },
            { BonusTypeId.Saga, "SAGA" },
            { BonusTypeId.Raffles, "RAFFLES" },
        };

        /// <summary>
        /// Direct dictionary lookup by key. Example: ToString(BonusTypeId.GoldenSpin) returns
        /// "GOLDEN_SPIN".
        /// </summary>
        public static string ToString(BonusTypeId value)
        {
            if (Pairs.TryGetValue(value, out string result))
            {
                return result;
            }

            // Reached for enum members with no table entry, including integers cast to
            // BonusTypeId; callers get an exception, not a null code.
            throw new InvalidOperationException($"There is no corresponding string value for the '{value}'.");
        }

        /// <summary>
        /// Reverse lookup by a linear scan of every pair, using ordinal case-insensitive equality.
        /// Example: "mega_bonus" matches MegaBonusKey and returns MegaBonus, while "" or an
        /// unlisted code matches nothing and returns Unknown.
        /// </summary>
        public static BonusTypeId ToBonusTypeId(string value)
        {
            // Any and then First walk the table twice with the same predicate; the table is never
            // modified, so First cannot fail after Any succeeds.
            if (Pairs.Any(p => string.Equals(value, p.Value, StringComparison.OrdinalIgnoreCase)))
            {
                return Pairs.First(p => string.Equals(value, p.Value, StringComparison.OrdinalIgnoreCase)).Key;
            }

            // Covers every unmatched string; null input never gets here because it matches
            // Unknown's null entry first.
            return BonusTypeId.Unknown;
        }
    }
}
