/*
 * A further set of benefit payload DTOs. Mega bonanza and level boom derive from the booster DTO
 * and inherit its duration field. Pachinko is marked with its own JsonConverter and stores its
 * payload as an untyped object, so its JSON is not mapped field by field by default. The calendar
 * event DTO has only a six-argument constructor, so Json.NET must create it through that
 * constructor, matching each parameter to a JSON key by name. The remaining types are plain field
 * holders, and those with no fields are identified by their type alone.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using PaymentPageTemplate.Api.Response.Converter;

namespace PaymentPageTemplate.Api.Response.SkuData
{
    // megaBonanza

    public class PaymentPageTemplateBenefitMegaBonanzaBoosterDataDto : PaymentPageTemplateBenefitBoosterDataDto
    {
        public double multiplier;
    }

    // pachinko

    [JsonConverter(typeof(PaymentPageTemplateBenefitPachinkoDataDtoConverter))]
    public class PaymentPageTemplateBenefitPachinkoDataDto : PaymentPageTemplateBenefitDataDto
    {
        /// <summary>
        /// Typed as object, so the shape of this value is left to the attached converter and to
        /// whatever reads it.
        /// </summary>
        public object rawData;
    }

    /// <summary>
    /// All three fields are plain values taken straight from the JSON: two strings and an int.
    /// </summary>
    public class PaymentPageTemplateBenefitPachinkoJackpotBallsDataDto : PaymentPageTemplateBenefitDataDto
    {
        public string boardId;
        public string ballType;
        public int amount;
    }

    public class PaymentPageTemplateBenefitLevelBoomBoosterDataDto : PaymentPageTemplateBenefitBoosterDataDto
    {
        /// <summary>
        /// JSON object keys arrive as strings such as "7", and Json.NET parses them into these int
        /// keys. A non-numeric key fails deserialization.
        /// </summary>
        public Dictionary<int, double> levelLastDigitToMultipliers;
    }
    
    public class PaymentPageTemplateBenefitCasinoGuardBoosterSpinsDataDto : PaymentPageTemplateBenefitDataDto
    {
        public int spinCount;
    }
    
    public class PaymentPageTemplateBenefitTrsPointsDataDto : PaymentPageTemplateBenefitDataDto
    {
        public int quantity;
    }
    
    /// <summary>
    /// Carries no fields; the benefit type alone describes it.
    /// </summary>
    public class PaymentPageTemplateBenefitTwoHrPowerDataDto : PaymentPageTemplateBenefitDataDto
    {
    }
    
    public class PaymentPageTemplateBenefitDataHiddenObjectExtraTimeDto : PaymentPageTemplateBenefitDataDto
    {
        /// <summary>
        /// A long, like the time booster amount below.
        /// </summary>
        public long extraTime;
    }
    
    public class PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersDto : PaymentPageTemplateBenefitDataDto
    {
        public long amount;
    }
    
    public class PaymentPageTemplateBenefitCocktailBonusDataDto : PaymentPageTemplateBenefitDataDto
    {
    }
    
    public class PaymentPageTemplateAdditionalCardsAmountDto : PaymentPageTemplateBenefitDataDto
    {
        public int delta;
    }
    
    public class PaymentPageTemplateCalendarEventBenefitDto : PaymentPageTemplateBenefitDataDto
    {
        public string calendarName;
        public string action;
        public int amount;
        public string position;
        public int quantity;
        public string feature;

        /// <summary>
        /// Being the only constructor, this is what deserialization has to call, so renaming a
        /// parameter breaks the match with its JSON key.
        /// </summary>
        public PaymentPageTemplateCalendarEventBenefitDto(string calendarName, string action, int amount, string position,
            int quantity, string feature)
        {
            this.calendarName = calendarName;
            this.action = action;
            this.amount = amount;
            this.position = position;
            this.quantity = quantity;
            this.feature = feature;
        }
    }

    /// <summary>
    /// All four lootbox fields are strings, so no format is checked at deserialization.
    /// </summary>
    public class PaymentPageTemplateBenefitCreateLootboxDataDto : PaymentPageTemplateBenefitDataDto
    {
        public string boxType;
        public string boxIdStrategy;
        public string boxGuid;
        public string featureId;
    }

    /// <summary>
    /// A generic payload for benefits described by a single long amount.
    /// </summary>
    public class PaymentPageTemplateBenefitAmountDto : PaymentPageTemplateBenefitDataDto
    {
        public long amount;
    }

    /// <summary>
    /// Pairs an asset id with a long amount.
    /// </summary>
    public class PaymentPageTemplateBenefitChallengeExtendDataDto : PaymentPageTemplateBenefitDataDto
    {
        public string assetId;
        public long amount;
    }
}
