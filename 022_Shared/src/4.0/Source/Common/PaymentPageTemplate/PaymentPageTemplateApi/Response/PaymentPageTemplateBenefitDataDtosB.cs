/*
 * More benefit payload DTOs, most deriving straight from the empty base. The star dice booster
 * instead derives from the booster DTO and inherits its duration field. Classes with no fields
 * carry nothing beyond their benefit type.
 */
namespace PaymentPageTemplate.Api.Response.SkuData
{
    // leprechaun
    public class PaymentPageTemplateBenefitLeprechaunDataDto : PaymentPageTemplateBenefitDataDto
    {
        /// <summary>
        /// Both multiplier and baseMultiplier are doubles, so fractional multipliers are kept.
        /// </summary>
        public double multiplier;
        public double duration;
        public long bundleId;
        public double baseMultiplier;
    }
    
    // slotoclubPoints
    public class PaymentPageTemplateBenefitSlotoClubPointsDataDto : PaymentPageTemplateBenefitDataDto
    {
        public double quantity;
    }
    
    //gameWorld timeMachine
    public class PaymentPageTemplateBenefitTimeMachineBatteryDataDto : PaymentPageTemplateBenefitDataDto
    {
        /// <summary>
        /// The battery amount is a long, whereas the time machine win amount below is a double.
        /// </summary>
        public long amount;
    }
    
    public class PaymentPageTemplateBenefitTimeMachineWinDataDto : PaymentPageTemplateBenefitDataDto
    {
        public double amount;
    }
    
    /// <summary>
    /// Carries no fields of its own.
    /// </summary>
    public class PaymentPageTemplateBenefitCollectAllDataDto : PaymentPageTemplateBenefitDataDto
    {
        
    }
    
    // star dice
    public class PaymentPageTemplateBenefitStarDiceBoosterDataDto : PaymentPageTemplateBenefitBoosterDataDto
    {
    }

    
    // stamp
    public class PaymentPageTemplateBenefitStampDataDto : PaymentPageTemplateBenefitDataDto
    {
        public int quantity;
        /// <summary>
        /// type is a free string, not an enum, so any value from the JSON is accepted.
        /// </summary>
        public string type;
        public double bonusMultiplier;
    }
}
