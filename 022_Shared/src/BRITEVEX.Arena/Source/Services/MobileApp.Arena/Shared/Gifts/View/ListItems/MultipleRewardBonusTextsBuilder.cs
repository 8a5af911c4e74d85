/*
 * Builds the one-line reward description shown for an array of SKU units, in two variants: daily
 * missions and trivia special questions. Both return an empty string for an empty array, and a
 * shared bunch-of-prizes text for more than one unit or for an unlisted SKU. Otherwise the text is
 * chosen by the single unit's SKU id. Booster SKUs become a resource name followed by the
 * For_WithSpaces separator and a duration formatted from seconds. The challenge variant routes
 * boosters through IsBoosterReward before its switch, while the trivia variant lists them as
 * switch cases.
 */
using System.Linq;
using SYDENOR.Common.Model;
using SYDENOR.Common.Time;
using SYDENOR.Common.Utils;
using BRITEVEX.TextResources;
using Evtero.Ext;
using BRITEVEX.UserBonuses.API.Model.Dto;

namespace BRITEVEX.Shared.Gifts.View.ListItems
{
    public static class MultipleRewardBonusTextsBuilder
    {
        /// <summary>
        /// Reads skuUnits.Length first, so a null array throws NullReferenceException instead of
        /// yielding empty text.
        /// </summary>
        public static string GetDescriptionTextForChallenges(UserBonusFrontendSkuUnitDto[] skuUnits)
        {
            var description = string.Empty;

            // Two or more units are never described one by one; one unit gets a specific text, and
            // zero units leave the empty string.
            if (skuUnits.Length > 1)
            {
                description = AppResources.Daily_Missions_BunchOfPrizes;
            }
            else if (skuUnits.Length > 0)
            {
                var sku = skuUnits.First();

                // Booster SKUs are caught before the switch, which has no booster cases; without
                // this check they would fall through to the default bunch text.
                if (IsBoosterReward(sku))
                {
                    description = GetBosterRewardText(sku);
                }
                else
                {
                    switch (sku.skuId)
                    {
                        case SkuId.Coins:
                            // The amount passes through ToCommaSeparatedString before it is
                            // formatted into the coins resource.
                            description = string.Format(
                                AppResources.CoinsAmountText,
                                sku.additionalData.amount.ToCommaSeparatedString());
                            break;

                        case SkuId.SlotoCards:
                            description = AppResources.Daily_Missions_Reward_SlotoCards;
                            break;

                        case SkuId.BoardGameDicesV2:
                            description = StringUtils.HandlePluralAmount(
                                sku.additionalData.amount,
                                AppResources.Num_Dice_Roll,
                                AppResources.Num_Dice_Rolls);
                            break;

                        case SkuId.ClubPoints:
                            description = StringUtils.HandlePluralAmount(
                                sku.additionalData.amount,
                                AppResources.Num_Club_Point,
                                AppResources.Num_Club_Points);
                            break;

                        case SkuId.GameMania:
                            // GameMania duration is formatted from milliseconds, while booster
                            // durations in this class are formatted from seconds.
                            description = string.Format(
                                AppResources.Daily_Missions_Reward_GameManiaFor,
                                TimeDurationFormatter.FormatDurationFromMilliseconds(sku.additionalData.duration));
                            break;

                        case SkuId.MultimaniaPoint:
                            description = StringUtils.HandlePluralAmount(
                                sku.additionalData.amount,
                                AppResources.Num_Dash_Point,
                                AppResources.Num_Dash_Points);
                            break;
                        
                        case SkuId.BlastExtraPicks:
                            // Blast extra picks read pickAmount rather than amount.
                            description = StringUtils.HandlePluralAmount(
                                sku.additionalData.pickAmount,
                                AppResources.X_blastExtraPicksSingularFirstCapitalWithNumber,
                                AppResources.X_blastExtraPicksPluralFirstCapitalWithNumber);
                            break;

                        case SkuId.RaffleTickets:
                            // The count is the sum of the ticket entries' Value fields; for
                            // example, tickets with values 2 and 3 give 5.
                            description = StringUtils.HandlePluralAmount(
                                sku.additionalData.tickets.Sum(t=>t.Value),
                                AppResources.RaffleTicketsSingular,
                                AppResources.RaffleTicketsPlural);
                            break;

                        default:
                            description = AppResources.Daily_Missions_BunchOfPrizes;
                            break;
                    }
                }
            }

            return description;
        }
        
        /// <summary>
        /// Reached only for the three SKUs IsBoosterReward accepts, so one of the cases always sets
        /// the name before the duration suffix is appended.
        /// </summary>
        static string GetBosterRewardText(UserBonusFrontendSkuUnitDto sku)
        {
            var text = string.Empty;
                
            switch (sku.skuId)
            {
                case SkuId.MegaBonanzaBooster:
                    text = AppResources.Daily_Missions_Reward_MegaBonanzaBooster;
                    break;

                case SkuId.LevelBoomBooster:
                    text = AppResources.Daily_Missions_Reward_LevelBoomBooster;
                    break;

                case SkuId.StarDiceBooster:
                    text = AppResources.Daily_Missions_Reward_StarDiceBooster;
                    break;
            }
            
            text += $"{AppResources.For_WithSpaces}{TimeDurationFormatter.FormatDurationFromSeconds(sku.additionalData.duration)}";

            return text;
        }

        /// <summary>
        /// This set has to stay in step with the cases in GetBosterRewardText; an id added here
        /// without a case there would produce a text made of only the separator and the duration.
        /// </summary>
        static bool IsBoosterReward(UserBonusFrontendSkuUnitDto sku)
        {
            var skuId = sku.skuId;

            return skuId == SkuId.MegaBonanzaBooster ||
                   skuId == SkuId.LevelBoomBooster ||
                   skuId == SkuId.StarDiceBooster;
        }

        /// <summary>
        /// Used only by the trivia variant; it joins the given name, the For_WithSpaces separator
        /// and the duration formatted from seconds.
        /// </summary>
        static string GetBoosterDescription(string boosterName, long duration)
        {
            return $"{boosterName}{AppResources.For_WithSpaces}{TimeDurationFormatter.FormatDurationFromSeconds(duration)}";
        }

        public static string GetDescriptionForTriviaSpecialQuestion(UserBonusFrontendSkuUnitDto[] skuUnits)
        {
            var description = string.Empty;
            // Unlike the challenge variant this tests Length == 1 explicitly, but the outcome for
            // zero, one and more units is the same.
            if (skuUnits.Length > 1)
            {
                description = AppResources.TriviaSpecialQuestion_BunchOfPrizes;
            }
            else if (skuUnits.Length == 1)
            {
                var sku = skuUnits[0];

                // Trivia texts use TriviaSpecialQuestion resources for cards, GameMania, boosters
                // and the fallback, but share the coin, dice, club, dash, pick and raffle
                // resources with the challenge variant.
                switch (sku.skuId)
                {
                    case SkuId.Coins:
                        description = string.Format(
                            AppResources.CoinsAmountText,
                            sku.additionalData.amount.ToCommaSeparatedString());
                        break;

                    case SkuId.SlotoCards:
                        description = AppResources.TriviaSpecialQuestion_SlotoCards;
                        break;

                    case SkuId.BoardGameDicesV2:
                        description = StringUtils.HandlePluralAmount(
                            sku.additionalData.amount,
                            AppResources.Num_Dice_Roll,
                            AppResources.Num_Dice_Rolls);
                        break;

                    case SkuId.ClubPoints:
                        description = StringUtils.HandlePluralAmount(
                            sku.additionalData.amount,
                            AppResources.Num_Club_Point,
                            AppResources.Num_Club_Points);
                        break;

                    case SkuId.GameMania:
                        description = string.Format(
                            AppResources.TriviaSpecialQuestion_GameMania,
                            TimeDurationFormatter.FormatDurationFromMilliseconds(sku.additionalData.duration));
                        break;

                    case SkuId.MultimaniaPoint:
                        description = StringUtils.HandlePluralAmount(
                            sku.additionalData.amount,
                            AppResources.Num_Dash_Point,
                            AppResources.Num_Dash_Points);
                        break;
                    
                    case SkuId.BlastExtraPicks:
                        description = StringUtils.HandlePluralAmount(
                            sku.additionalData.pickAmount,
                            AppResources.X_blastExtraPicksSingularFirstCapitalWithNumber,
                            AppResources.X_blastExtraPicksPluralFirstCapitalWithNumber);
                        break;
                    
                    case SkuId.RaffleTickets:
                        description = StringUtils.HandlePluralAmount(
                            sku.additionalData.tickets.Sum(t=>t.Value),
                            AppResources.RaffleTicketsSingular,
                            AppResources.RaffleTicketsPlural);
                        break;

                    // Boosters are handled inside the switch here, each with its own trivia name
                    // resource and a duration in seconds.
                    case SkuId.LevelBoomBooster:
                        description = GetBoosterDescription(
                            AppResources.TriviaSpecialQuestion_LevelBoom,
                            sku.additionalData.duration);
                        break;

                    case SkuId.StarDiceBooster:
                        description = GetBoosterDescription(
                            AppResources.TriviaSpecialQuestion_StarDice,
                            sku.additionalData.duration);
                        break;

                    case SkuId.MegaBonanzaBooster:
                        description = GetBoosterDescription(
                            AppResources.TriviaSpecialQuestion_MegaBonanza,
                            sku.additionalData.duration);
                        break;

                    default:
                        description = AppResources.TriviaSpecialQuestion_BunchOfPrizes;
                        break;
                }
            }

            return description;
        }
    }
}
