/*
 * Deserializes payment page benefit JSON with Newtonsoft.Json. ReadJson loads each object, reads
 * its skuId, picks the concrete benefit-data DTO type from a static SkuId-to-type registry and
 * deserializes the benefitData member as that type. Unregistered SKUs fall back to the base
 * PaymentPageTemplateBenefitDataDto, so unknown ids still yield generic data rather than failing.
 * The result is always a base PaymentPageTemplateBenefitDto with skuId, type, positionId and
 * benefitData set. The converter writes nothing, and CanConvert accepts only strict subclasses of
 * PaymentPageTemplateBenefitDto.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;

namespace PaymentPageTemplate.Api.Response.Converter
{
    public class PaymentPageTemplateBenefitDataDtoConverter : JsonConverter
    {
        #region TypeRegistry

        /// <summary>
        /// Several SkuIds share one DTO type: LuckySpin and LuckySpinLegacy, SlotoCards and
        /// ShinyCard, and the many slot boosters mapped to PaymentPageTemplateBenefitAmountDto.
        /// PointsBarPlus and SlotoStoriesChoice map to the base data type, which is the same type
        /// the fallback gives. The collection initializer calls Add, so listing a SkuId twice
        /// throws ArgumentException when the class is first initialized, and this surfaces as
        /// TypeInitializationException.
        /// </summary>
        static readonly Dictionary<SkuId, Type> TypeRegistry = new Dictionary<SkuId, Type>
        {
            { SkuId.Coins, typeof(PaymentPageTemplateBenefitCoinsDataDto) },
            { SkuId.SlotoClubPoints, typeof(PaymentPageTemplateBenefitSlotoClubPointsDataDto) },
            { SkuId.MegaBonanza, typeof(PaymentPageTemplateBenefitMegaBonanzaBoosterDataDto) },
            { SkuId.LevelBoom, typeof(PaymentPageTemplateBenefitLevelBoomBoosterDataDto) },
            { SkuId.StarDice, typeof(PaymentPageTemplateBenefitStarDiceBoosterDataDto) },
            { SkuId.CocktailBonus, typeof(PaymentPageTemplateBenefitCocktailBonusDataDto) },
            { SkuId.TwoHrPower, typeof(PaymentPageTemplateBenefitTwoHrPowerDataDto) },
            { SkuId.LuckySpin, typeof(PaymentPageTemplateBenefitLuckySpinDataDto) },
            { SkuId.LuckySpinLegacy, typeof(PaymentPageTemplateBenefitLuckySpinDataDto) },
            { SkuId.SnakesDiceRoll, typeof(PaymentPageTemplateBenefitSnakesDiceRollDataDto) },
            { SkuId.TrsPoints, typeof(PaymentPageTemplateBenefitTrsPointsDataDto) },
            { SkuId.SlotoCards, typeof(PaymentPageTemplateBenefitSlotoCardsDataDto) },
            { SkuId.ShinyCard, typeof(PaymentPageTemplateBenefitSlotoCardsDataDto) },
            { SkuId.ExtraPicks, typeof(PaymentPageTemplateBenefitExtraPicksDataDto) },
            { SkuId.CollectAll, typeof(PaymentPageTemplateBenefitCollectAllDataDto) },
            { SkuId.GiftCard, typeof(PaymentPageTemplateBenefitGiftCardDataDto) },
            { SkuId.Hints, typeof(PaymentPageTemplateBenefitHintsDataDto) },
            { SkuId.Gems, typeof(PaymentPageTemplateBenefitSecondCurrencyDataDto) },
            { SkuId.StampIt, typeof(PaymentPageTemplateBenefitStampDataDto) },
            { SkuId.ExtendChallenge, typeof(PaymentPageTemplateBenefitChallengeExtendDataDto) },
            { SkuId.TimeMachineWin, typeof(PaymentPageTemplateBenefitTimeMachineWinDataDto) },
            { SkuId.TimeMachineBattery, typeof(PaymentPageTemplateBenefitTimeMachineBatteryDataDto) },
            { SkuId.Pachinko, typeof(PaymentPageTemplateBenefitPachinkoDataDto) },
            { SkuId.Leprechaun, typeof(PaymentPageTemplateBenefitLeprechaunDataDto) },
            { SkuId.AddCalendarEvent, typeof(PaymentPageTemplateCalendarEventBenefitDto) },
            { SkuId.PointsBarPlus, typeof(PaymentPageTemplateBenefitDataDto) },
            { SkuId.DoorsExtraTickets, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.AdditionalGiftCards, typeof(PaymentPageTemplateAdditionalCardsAmountDto) },
            { SkuId.HiddenObjectExtraTime, typeof(PaymentPageTemplateBenefitDataHiddenObjectExtraTimeDto) },
            { SkuId.HiddenObjectTimeBooster, typeof(PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersDto) },
            { SkuId.PachinkoJackpotBalls, typeof(PaymentPageTemplateBenefitPachinkoJackpotBallsDataDto) },
            { SkuId.SlotoStoriesChoice, typeof(PaymentPageTemplateBenefitDataDto) },
            { SkuId.CreateLootbox, typeof(PaymentPageTemplateBenefitCreateLootboxDataDto) },
            { SkuId.SlotoBucks, typeof(PaymentPageTemplateBenefitSlotoBucksDataDto) },
            { SkuId.SagaProgressionBooster, typeof(PaymentPageTemplateBenefitSpinsDto) },
            { SkuId.SagaExtraSpinsBooster, typeof(PaymentPageTemplateBenefitMissionExtraSpinsDto) },
            { SkuId.SlotMissionsPowerUp, typeof(PaymentPageTemplateBenefitSlotMissionsPowerUpDto) },
            { SkuId.CasinoGuardFastHoney, typeof(PaymentPageTemplateBenefitCasinoGuardBoosterSpinsDataDto) },
            { SkuId.RegularFreeSpin, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RegularFreeSpinWithBet, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingWilds_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingWilds_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingWilds_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingWilds_WithBet_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingWilds_WithBet_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingWilds_WithBet_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.HighSymbols, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.HighSymbols_WithBet, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.TransformingWilds, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyWilds, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyWilds_WithBet, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomWilds, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomWilds_WithBet, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.WanderingWilds, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.WanderingWilds_WithBet, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyMultiplyingWilds_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyMultiplyingWilds_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyMultiplyingWilds_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyMultiplyingWilds_WithBet_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyMultiplyingWilds_WithBet_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.StickyMultiplyingWilds_WithBet_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.WanderingHighSymbols, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.WanderingHighSymbols_WithBet, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomMultiplyingWilds_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomMultiplyingWilds_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomMultiplyingWilds_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomMultiplyingWilds_WithBet_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomMultiplyingWilds_WithBet_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.RandomMultiplyingWilds_WithBet_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingHighSymbols_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingHighSymbols_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingHighSymbols_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingHighSymbols_WithBet_x2x3x4, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingHighSymbols_WithBet_x2x4x6, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.MultiplyingHighSymbols_WithBet_x4x6x8, typeof(PaymentPageTemplateBenefitAmountDto) },
            { SkuId.TransformingWilds_WithBet, typeof(PaymentPageTemplateBenefitAmountDto) },
        };

        #endregion

        #region JsonConverter

        /// <summary>
        /// Ignores objectType and existingValue and returns a new base
        /// PaymentPageTemplateBenefitDto every time.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var benefitDto = new PaymentPageTemplateBenefitDto();
            // Loads the whole object first so skuId can be read before benefitData is
            // deserialized, whatever the property order in the JSON.
            var json = JObject.Load(reader);
            // skuId is kept as a long on the DTO and cast to SkuId only for the registry lookup. A
            // value that matches no registry key selects the base data type.
            long skuIdVal = json.Value<long>("skuId");
            // For example, an object whose skuId equals SkuId.ShinyCard gets
            // PaymentPageTemplateBenefitSlotoCardsDataDto, and one whose skuId is not in the
            // registry gets PaymentPageTemplateBenefitDataDto.
            Type benefitDataType = GetBenefitDataType((SkuId)skuIdVal);
            // GetValue returns null when benefitData is absent, and the ?. below then leaves
            // benefitData null.
            var benefitDataToken = json.GetValue("benefitData");

            benefitDto.skuId = skuIdVal;
            benefitDto.type = json.Value<string>("type");
            benefitDto.positionId = json.Value<int>("positionId");
            // ToObject is called without a serializer argument, so it uses a default serializer
            // instead of the one passed to ReadJson. The settings and converters of that outer
            // serializer are not applied to the nested data. The as cast yields null instead of
            // throwing when the result is not a PaymentPageTemplateBenefitDataDto.
            benefitDto.benefitData = benefitDataToken?.ToObject(benefitDataType) as PaymentPageTemplateBenefitDataDto;

            return benefitDto;
        }

        /// <summary>
        /// Emits no tokens, so serializing a benefit through this converter writes nothing for it.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }

        /// <summary>
        /// IsSubclassOf is false for PaymentPageTemplateBenefitDto itself. When the converter is
        /// picked from a serializer's converter list, it is used only for types derived from that
        /// class.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType.GetTypeInfo().IsSubclassOf(typeof(PaymentPageTemplateBenefitDto));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// TryGetValue avoids the KeyNotFoundException an indexer would throw and returns the base
        /// data type for unmapped SKUs.
        /// </summary>
        private static Type GetBenefitDataType(SkuId skuId)
        {
            return TypeRegistry.TryGetValue(skuId, out var type) ? type : typeof(PaymentPageTemplateBenefitDataDto);
        }

        #endregion
    }
}
