/*
 * Picks localized display texts for bonus rewards used in challenges, SlotoCards bingo, pachinko
 * and auctions. Most methods choose a resource string by SKU id, then fill in a comma-separated
 * amount, a singular or plural count, or a formatted duration. Booster SKUs share one path: the
 * booster name, then the "for" resource, then the formatted duration. A second helper builds
 * GameMania texts from a machine name and a millisecond duration. The class is static and keeps no
 * state, so calls can come in any order.
 */
using System.Linq;
using Linq.Extras;
using Evtero.Ext;
using SYDENOR.Common.Model;
using SYDENOR.Common.Time;
using SYDENOR.Common.Utils;
using BRITEVEX.Bonuses.API.Models.SlotoCardsBingo;
using BRITEVEX.TextResources;
using BRITEVEX.UserBonuses.API.Model.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses
{
    public static class MultipleRewardBonusTextsBuilder
    {
        /// <summary>
        /// An empty array gives an empty string, and more than one unit gives the generic
        /// bunch-of-prizes text. Only a single unit gets a text built from its SKU id. A null array
        /// throws on Length.
        /// </summary>
        public static string GetDescriptionTextForChallenges(UserBonusSkuUnitDto[] skuUnits)
        {
            var resultText = string.Empty;

            if (skuUnits.Length > 1)
            {
                resultText = AppResources.Daily_Missions_BunchOfPrizes;
            }
            else if (skuUnits.Length > 0)
            {
                var bonus = skuUnits.First();

                // Boosters are checked before the switch because their ids have no case there.
                // Without this check they would fall through to the generic default text.
                if (IsBoosterReward(bonus))
                {
                    resultText = GetBoosterRewardText(bonus);
                }
                else
                {
                    var skuId = bonus.skuId;

                    switch (skuId)
                    {
                        case SkuId.Coins:
                            // The coin amount is taken from the SKU data itself, unlike the
                            // pachinko path, which uses a value passed in.
                            resultText = string.Format(AppResources.CoinsAmountText, bonus.skuData.amount.ToCommaSeparatedString());
                            break;
                        case SkuId.SlotoCards:
                            resultText = AppResources.Daily_Missions_Reward_SlotoCards;
                            break;
                        case SkuId.SnakesDiceRoll:
                            resultText = StringUtils.HandlePluralAmount(bonus.skuData.amount, AppResources.Num_Dice_Roll, AppResources.Num_Dice_Rolls);
                            break;
                        case SkuId.SlotoClubPoints:
                            resultText = StringUtils.HandlePluralAmount(bonus.skuData.amount, AppResources.Num_Club_Point, AppResources.Num_Club_Points);
                            break;
                        case SkuId.ClanPoints:
                            resultText = StringUtils.HandlePluralAmount(bonus.skuData.amount, AppResources.Num_Clan_Point, AppResources.Num_Clan_Points);
                            break;
                        case SkuId.FunPoints:
                            resultText = StringUtils.HandlePluralAmount(bonus.skuData.amount, AppResources.Num_Fun_Point, AppResources.Num_Fun_Points);
                            break;
                        case SkuId.GameMania:
                            // The GameMania duration is read as milliseconds here, while booster
                            // durations are read as seconds.
                            resultText = string.Format(AppResources.Daily_Missions_Reward_GameManiaFor, TimeDurationFormatter.FormatDurationFromMilliseconds(bonus.skuData.duration));
                            break;
                        case SkuId.DashPoints:
                            resultText = StringUtils.HandlePluralAmount(bonus.skuData.amount, AppResources.Num_Dash_Point, AppResources.Num_Dash_Points);
                            break;
                        case SkuId.ExtraPicks:
                            // Extra picks are counted from pickAmount, not from amount as the
                            // other counted rewards are.
                            resultText = StringUtils.HandlePluralAmount(bonus.skuData.pickAmount, AppResources.X_blastExtraPicksSingularFirstCapitalWithNumber, AppResources.X_blastExtraPicksPluralFirstCapitalWithNumber);
                            break;
                        case SkuId.Pachinko:
                            resultText = AppResources.Pachinko_Title_Classic;
                            break;
                        case SkuId.SicBo:
                            resultText = AppResources.SicBoReward_for_Challenges;
                            break;
                        case SkuId.SilverLionMiniGame:
                            resultText = AppResources.SilverLionMiniGame_for_Challenges;
                            break;
                        default:
                            resultText = AppResources.Daily_Missions_BunchOfPrizes;
                            break;
                    }
                }
            }

            return resultText;
        }

        /// <summary>
        /// Ids other than the three booster ids leave the name empty, so the result begins directly
        /// with the "for" text. withOneDayDuration selects the one-day duration format.
        /// </summary>
        private static string GetBoosterRewardText(UserBonusSkuUnitDto sku, bool withOneDayDuration = false)
        {
            var resultText = string.Empty;
            switch (sku.skuId)
            {
                case SkuId.MegaBonanza:
                    resultText = AppResources.Daily_Missions_Reward_MegaBonanzaBooster;
                    break;
                case SkuId.LevelBoom:
                    resultText = AppResources.Daily_Missions_Reward_LevelBoomBooster;
                    break;
                case SkuId.StarDice:
                    resultText = AppResources.Daily_Missions_Reward_StarDiceBooster;
                    break;
            }

            return GetBoosterDescription(resultText, sku.skuData.duration, withOneDayDuration);
        }

        /// <summary>
        /// Only MegaBonanza, LevelBoom and StarDice count as boosters, and every other SKU id
        /// returns false.
        /// </summary>
        public static bool IsBoosterReward(UserBonusSkuUnitDto sku)
        {
            switch (sku.skuId)
            {
                case SkuId.MegaBonanza:
                case SkuId.LevelBoom:
                case SkuId.StarDice:
                    return true;
            }
            return false;
        }

        private static string GetBoosterDescription(string boosterName, long duration, bool withOneDayDuration = false)
        {

            // The duration is read as seconds. The standard format is computed first and then
            // replaced when withOneDayDuration is set.
            var time = TimeDurationFormatter.FormatDurationFromSeconds(duration);

            if (withOneDayDuration)
            {
                time = TimeDurationFormatter.FormatDurationFromSecondsWithOneDay(duration);
            }

            // The result is the name, then the spaced "for" resource, then the time, joined
            // directly with nothing added between them.
            return $"{boosterName}{AppResources.For_WithSpaces}{time}";
        }

        /// <summary>
        /// The text starts as the plain bingo one. A combination of type "FULL" takes precedence
        /// over isSpecial. A null info or a null combination keeps the plain text.
        /// </summary>
        public static string GetDescriptionForSlotoCardsBingo(SlotoCardsBingoBonusInfo slotoCardsBingoBonusInfo, double coinsAmount)
        {
            var coinsAmountText = coinsAmount.ToCommaSeparatedString();
            var descriptionText = string.Format(AppResources.SlotoCardsBingoBonus_Bingo, coinsAmountText);
            if (slotoCardsBingoBonusInfo?.combination != null)
            {
                if (slotoCardsBingoBonusInfo.combination.type == "FULL")
                {
                    descriptionText = string.Format(AppResources.SlotoCardsBingoBonus_TotalBingo, coinsAmountText);
                }
                else if (slotoCardsBingoBonusInfo.combination.isSpecial)
                {
                    descriptionText = string.Format(AppResources.SlotoCardsBingoBonus_GoldenBingo, coinsAmountText);
                }
            }

            return descriptionText;
        }


        /// <summary>
        /// Returns heatText for heat bonuses and otherwise the raw title unchanged.
        /// </summary>
        public static string GetTitleForPachinko(string rawTitle, string heatText, bool isHeatBonus)
        {
            return FormatPachinkoByBoardType(rawTitle, heatText, isHeatBonus);
        }

        /// <summary>
        /// These are independent ifs, so a later match overwrites an earlier one. Most checks look
        /// only at the first SKU unit, and an empty SkuUnits throws. Piggy is checked across every
        /// unit, and it overrides the coins, booster, gems, SlotoCards, GameMania and MiniGame
        /// texts. A first unit of SicBo, MfeBonusGame or SilverLionMiniGame still overrides Piggy.
        /// Unmatched SKUs give an empty string.
        /// </summary>
        public static string GetDescriptionForPachinko(UserBonus bonusModel, double coinsAmount, string machineName = null)
        {
            var sku = bonusModel.SkuUnits[0];
            var resultText = string.Empty;

            if (sku.skuId == SkuId.Coins)
            {
                resultText = string.Format(AppResources.Pachinko_Reward_Text, coinsAmount.ToCommaSeparatedString());
            }

            if (IsBoosterReward(sku))
            {
                resultText = GetBoosterRewardText(sku, true);
            }

            if (sku.skuId == SkuId.Gems)
            {
                // The gem count comes from the pachinko bonus info, not from the SKU data as in
                // the auction path.
                resultText = StringUtils.HandlePluralAmount(bonusModel.GetBonusInfo<Bonuses.API.Models.Pachinko.PachinkoBonusInfo>().amount, AppResources.Num_Gem,
                    AppResources.Num_Gems);
            }

            if (sku.skuId == SkuId.SlotoCards)
            {
                resultText = AppResources.SlotoCardsHeader;
            }

            if (sku.skuId == SkuId.GameMania)
            {
                resultText = GetGameManiaString(sku.skuData, machineName);
            }

            if (sku.skuId == SkuId.MiniGame)
            {
                resultText = AppResources.Pachinko_Reward_WildCard;
            }

            if (bonusModel.SkuUnits.Any(unit => unit.skuId == SkuId.Piggy))
            {
                resultText = AppResources.Pachinko_Reward_Piggy;
            }

            if (sku.skuId == SkuId.SicBo)
            {
                resultText = AppResources.Pachinko_Reward_SicBo;
            }

            if (sku.skuId == SkuId.MfeBonusGame)
            {
                var mfeBonusInfo = bonusModel.GetBonusInfo<Bonuses.API.Models.Pachinko.PachinkoMfeBonusInfo>();
                string gameViewName;
                // The game name is shown in upper case only when bonus info exists and the
                // provider knows its game type. Otherwise the common MFE text is used.
                if (mfeBonusInfo != null
                    && BonusGame.Api.BonusGameNameProvider.TryGetNameByType(mfeBonusInfo.gameType, out gameViewName))
                {
                    resultText = string.Format(AppResources.Pachinko_Reward_Mfe, gameViewName.ToUpper());
                }
                else
                {
                    resultText = AppResources.Pachinko_Reward_MfeCommon;
                }
            }

            if (sku.skuId == SkuId.SilverLionMiniGame)
            {
                resultText = AppResources.Pachinko_Reward_LionMiniGame;
            }

            return resultText;
        }

        /// <summary>
        /// Passes an empty string as the fallback, so an auction SKU that matches no rule gets an
        /// empty description.
        /// </summary>
        public static string GetDescriptionForAuctions(UserBonus bonusModel, string coinsText, string machineName = null)
        {
            var sku = bonusModel.SkuUnits[0];
            var resultText = string.Empty;

            return GetDescriptionForSkus(bonusModel, coinsText, machineName, sku, resultText);
        }

        /// <summary>
        /// A direct SKU match on the first unit returns at once. Then come boosters, then Piggy
        /// anywhere in the bonus, then rawText. Unlike the pachinko path, a direct match here wins
        /// over Piggy. SilverLionMiniGame has no case here.
        /// </summary>
        private static string GetDescriptionForSkus(UserBonus bonusModel, string coinsText, string machineName, UserBonusSkuUnitDto sku, string rawText)
        {
            switch (sku.skuId)
            {
                case SkuId.Coins:
                    return coinsText;
                case SkuId.Gems:
                    return StringUtils.HandlePluralAmount(sku.skuData.amount, AppResources.Num_Gem, AppResources.Num_Gems);
                case SkuId.SlotoCards:
                    return AppResources.SlotoCardsHeader;
                case SkuId.GameMania:
                    return GetGameManiaString(sku.skuData, machineName);
                case SkuId.MiniGame:
                    return AppResources.Pachinko_Reward_WildCard;
                case SkuId.SicBo:
                    return AppResources.Pachinko_Reward_SicBo;
                case SkuId.MfeBonusGame:
                    return GetMfeRewardText(sku);
            }

            if (IsBoosterReward(sku))
            {
                return GetBoosterRewardText(sku, true);
            }

            if (bonusModel.SkuUnits.Any(unit => unit.skuId == SkuId.Piggy))
            {
                return AppResources.Pachinko_Reward_Piggy;
            }

            return rawText;
        }

        private static string GetMfeRewardText(UserBonusSkuUnitDto sku)
        {
            string gameViewName;
            // The MFE game type is read from the SKU data, and a null skuData falls back to the
            // common text.
            var resultText = sku.skuData != null
                               && BonusGame.Api.BonusGameNameProvider.TryGetNameByType(sku.skuData.gameType, out gameViewName)
                ? string.Format(AppResources.Pachinko_Reward_Mfe, gameViewName.ToUpper())
                : AppResources.Pachinko_Reward_MfeCommon;
            return resultText;
        }

        private static string FormatPachinkoByBoardType(string stringToFormat, string heatText, bool isHeatBonus)
        {
            return isHeatBonus ? heatText : stringToFormat;
        }

        private static string GetGameManiaString(UserBonusSkuDataDto skuData, string machineName = null)
        {
            // A non-empty machineName argument wins over the name stored in skuData. With no name
            // from either source, the text without a machine name is used. Both texts format the
            // duration as milliseconds with the one-day variant.
            machineName = machineName.IsNullOrEmpty() ? skuData.machineName : machineName;

            return !machineName.IsNullOrEmpty()
                ? string.Format(AppResources.GameManiaString, machineName, TimeDurationFormatter.FormatDurationFromMillisecondsWithOneDay(skuData.duration))
                : string.Format(AppResources.Daily_Missions_Reward_GameManiaFor, TimeDurationFormatter.FormatDurationFromMillisecondsWithOneDay(skuData.duration));
        }
    }
}
