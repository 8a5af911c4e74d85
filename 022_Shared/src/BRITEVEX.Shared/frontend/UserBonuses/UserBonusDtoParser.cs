/*
 * Replaces each bonus DTO's raw additionalData with a typed model chosen by its bonus type,
 * working in place on the same DTO objects and returning them in their original order. The raw
 * value is turned to text with ToString and deserialized with Json.NET. The four Pachinko types
 * instead go through ParsePachinkoData, which picks a model from the first sku unit's SkuId and
 * may build it from sku data. Bonuses whose JSON fails to parse are logged and left out of the
 * list, so the result can be shorter than the input.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SYDENOR.Common.Model;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.Cashback;
using BRITEVEX.Bonuses.API.Models.DynamicTextInGifts;
using BRITEVEX.Bonuses.API.Models.GeneralBonus;
using BRITEVEX.Bonuses.API.Models.JourneyBonus;
using BRITEVEX.Bonuses.API.Models.LevelRush;
using BRITEVEX.Bonuses.API.Models.LevelRushRally;
using BRITEVEX.Bonuses.API.Models.LottoBonus;
using BRITEVEX.Bonuses.API.Models.MegaBonus;
using BRITEVEX.Bonuses.API.Models.Pachinko;
using BRITEVEX.Bonuses.API.Models.PowerUp;
using BRITEVEX.Bonuses.API.Models.RewardedVideos;
using BRITEVEX.Bonuses.API.Models.SlotoCards;
using BRITEVEX.Bonuses.API.Models.SlotoCardsBingo;
using BRITEVEX.Bonuses.API.Models.SlotoHeroes;
using BRITEVEX.Bonuses.API.Models.SocialBonus;
using BRITEVEX.Bonuses.API.Models.Go4It;
using BRITEVEX.Bonuses.API.Models.SilverLionTapGameV2;
using BRITEVEX.Bonuses.API.Models.XHunt;
using BRITEVEX.Bonuses.API.Models.SilverLion;
using BRITEVEX.Bonuses.API.Models.DrinksOnUs;
using BRITEVEX.UserBonuses.API.Frontend.Dto;
using BRITEVEX.UserBonuses.API.Model.Dto;
using XLog;

namespace BRITEVEX.UserBonuses.API.Frontend
{
    public static class UserBonusDtoParser
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("UserBonusDtoParser");
        /// <summary>
        /// Десериализует additionalData в модель, соответствующую типу бонуса.
        /// </summary>
        public static List<UserBonusDto> Parse(UserBonusDto[] raw)
        {
            // Capacity matches the input, the largest size the result can reach.
            var result = new List<UserBonusDto>(raw.Length);
            foreach (var bonus in raw)
            {
                try
                {
                    // A bonus with no additional data has nothing to parse, so it is kept as it
                    // is, with only a warning.
                    if (bonus.additionalData == null)
                    {
                        Log.Warn($"No additional data for {bonus.bonusTypeId} with id {bonus.id}");
                        result.Add(bonus);
                        continue;
                    }

                    // Each branch overwrites additionalData on the same object the caller passed
                    // in, so the input array also ends up holding typed models.
                    switch (bonus.bonusTypeId)
                    {
                        case BonusTypeId.ContestPrize:
                            // Contest prizes reuse the sku data model, which derives from
                            // BonusInfoBase, so GetBonusInfo<UserBonusSkuDataDto> can read it
                            // back.
                            bonus.additionalData = JsonConvert.DeserializeObject<UserBonusSkuDataDto>(bonus.additionalData.ToString());
                            break;
                        // Both cashback types share one model.
                        case BonusTypeId.Cashback:
                        case BonusTypeId.CashbackInitial:
                            bonus.additionalData = JsonConvert.DeserializeObject<CashbackBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.JourneyBonus:
                            bonus.additionalData = JsonConvert.DeserializeObject<JourneyAdditionalData>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.GeneralGift:
                            bonus.additionalData = JsonConvert.DeserializeObject<GeneralGiftBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.SlotoCardsBingo:
                            bonus.additionalData = JsonConvert.DeserializeObject<SlotoCardsBingoBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.RewardedVideosBonus:
                            bonus.additionalData =
                                JsonConvert.DeserializeObject<RewardedVideosBonusInfo>(bonus.additionalData.ToString());
                            break;
                        // These four types need the sku units as well as the JSON, so they go to
                        // ParsePachinkoData instead of a single deserialize.
                        case BonusTypeId.PachinkoWin:
                        case BonusTypeId.PachinkoDeluxeWin:
                        case BonusTypeId.PachinkoHeatWin:
                        case BonusTypeId.PachinkoHeatDeluxeWin:
                            ParsePachinkoData(bonus);
                            break;
                        case BonusTypeId.LevelRush:
                            bonus.additionalData = JsonConvert.DeserializeObject<LevelRushBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.LevelRushRally:
                            bonus.additionalData = JsonConvert.DeserializeObject<LevelRushRallyBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.Go4It:
                            bonus.additionalData = JsonConvert.DeserializeObject<Go4ItBonusInfo>(bonus.additionalData.ToString());
                            break;
                        // The regular and extra variants read the same model.
                        case BonusTypeId.DrinksOnUs:
                        case BonusTypeId.DrinksOnUsExtra:
                            bonus.additionalData = JsonConvert.DeserializeObject<DrinksOnUsBonusInfo>(bonus.additionalData.ToString());
                            break;
                        // The four social reward types below all deserialize to
                        // RewardedSocialBonusInfo, each through its own case.
                        case BonusTypeId.SocialLiftBonusReward:
                            bonus.additionalData = JsonConvert.DeserializeObject<RewardedSocialBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.MolezillaGameBonusReward:
                            bonus.additionalData = JsonConvert.DeserializeObject<RewardedSocialBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.SlotoBossGameBonusReward:
                            bonus.additionalData = JsonConvert.DeserializeObject<RewardedSocialBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.SlotoBossSagaBonusReward:
                            bonus.additionalData = JsonConvert.DeserializeObject<RewardedSocialBonusInfo>(bonus.additionalData.ToString());
                            break;
                        // Both lotto types share one model.
                        case BonusTypeId.LottoBonus:
                        case BonusTypeId.LottoBonusPremium:
                            bonus.additionalData = JsonConvert.DeserializeObject<LottoBonusAdditionalInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.FinishedSetBonus:
                            bonus.additionalData = JsonConvert.DeserializeObject<SlotoCardsSetCompletionBonus>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.FinishedAlbumBonus:
                            bonus.additionalData = JsonConvert.DeserializeObject<SlotoCardsAlbumCompletionBonus>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.MegaBonus:
                            bonus.additionalData = JsonConvert.DeserializeObject<MegaBonusAdditionalInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.SilverLionV2TapGame:
                            bonus.additionalData = JsonConvert.DeserializeObject<SilverLionTapGameV2BonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.SlotoHeroesBonusReward:
                            bonus.additionalData = JsonConvert.DeserializeObject<SlotoHeroesBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.XHunt:
                            bonus.additionalData = JsonConvert.DeserializeObject<XHuntBonusInfo>(bonus.additionalData.ToString());
                            break;
                        case BonusTypeId.SweetToothPowerUp:
                            bonus.additionalData = JsonConvert.DeserializeObject<PowerUpBonusDataInfo>(bonus.additionalData.ToString());
                            break;
                        // Any BonusTypeId value not named above is read as DynamicTextInGiftsInfo.
                        // If the text cannot be read as that model, the JsonException handler
                        // below drops the bonus.
                        default:
                            bonus.additionalData = JsonConvert.DeserializeObject<DynamicTextInGiftsInfo>(bonus.additionalData.ToString());
                            break;
                    }
                    // Reached only when no deserialize threw, so each bonus is added once: after
                    // its data was replaced or, for Pachinko, possibly left raw.
                    result.Add(bonus);
                }
                catch (JsonException ex)
                {
                    // Only JsonException is caught. The bonus is logged and skipped, and the loop
                    // goes on; any other exception leaves Parse altogether.
                    Log.Error("Can't parse bonuses from bonus-frontend", ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the Pachinko model from the first sku unit's SkuId alone. Later units are
        /// ignored, and an unmatched SkuId leaves additionalData raw.
        /// </summary>
        private static void ParsePachinkoData(UserBonusDto dto)
        {
            // With no sku units there is nothing to choose by, so the data stays raw. Since this
            // returns normally, Parse still keeps the bonus.
            if (!dto.skuUnits.Any())
            {
                Log.Warn($"No sku units for {dto.bonusTypeId} with id {dto.id}");
                return;
            }

            // The zero SkuId value, Gems, Piggy and PiggyPinata share one model. Only the game id
            // is taken from the JSON, and the amount comes from the first unit: a Gems unit with
            // amount 25 gets amount 25 from its sku data.
            if (dto.skuUnits[0].skuId == 0 || dto.skuUnits[0].skuId == SkuId.Gems || dto.skuUnits[0].skuId == SkuId.Piggy || dto.skuUnits[0].skuId == SkuId.PiggyPinata)
            {
                var idInfo = JsonConvert.DeserializeObject<PachinkoGameIdInfo>(dto.additionalData.ToString());
                // Only pachinkoGameId is copied into a fresh PachinkoGameIdInfo; any other member
                // idInfo held is not carried over.
                dto.additionalData = new PachinkoBonusInfo { amount = dto.skuUnits[0].skuData.amount, pachinkoGameId = new PachinkoGameIdInfo { pachinkoGameId = idInfo.pachinkoGameId } };
            }
            else if (dto.skuUnits[0].skuId == SkuId.SlotoCards)
            {
                // Card wins are the one Pachinko case read straight from the JSON.
                dto.additionalData = JsonConvert.DeserializeObject<PachinkoCardBonusInfo>(dto.additionalData.ToString());
            }
            else if (dto.skuUnits[0].skuId == SkuId.MiniGame)
            {
                // Mini game wins take the game id from the JSON and the game itself from the first
                // unit's sku data.
                var idInfo = JsonConvert.DeserializeObject<PachinkoGameIdInfo>(dto.additionalData.ToString());
                dto.additionalData = new PachinkoMiniGameInfo
                {
                    game = dto.skuUnits[0].skuData.game,
                    pachinkoGameId = new PachinkoGameIdInfo { pachinkoGameId = idInfo.pachinkoGameId }
                };
            }
            else if (dto.skuUnits[0].skuId == SkuId.MfeBonusGame)
            {
                // For MfeBonusGame the JSON is not read at all; only gameType from the sku data is
                // kept.
                dto.additionalData = new PachinkoMfeBonusInfo
                {
                    gameType = dto.skuUnits[0].skuData.gameType
                };
            }
        }
    }
}
