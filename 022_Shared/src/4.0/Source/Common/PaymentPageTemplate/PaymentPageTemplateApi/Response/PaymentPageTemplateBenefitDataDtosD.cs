/*
 * Benefit payloads for extra picks and hints, plus the booster base whose duration field the star
 * dice, mega bonanza and level boom DTOs inherit.
 */
namespace PaymentPageTemplate.Api.Response.SkuData
{
    public class PaymentPageTemplateBenefitExtraPicksDataDto : PaymentPageTemplateBenefitDataDto
    {
        public long pickAmount;
    }
    
    public class PaymentPageTemplateBenefitHintsDataDto : PaymentPageTemplateBenefitDataDto
    {
        public long amount;
    }
    
    /// <summary>
    /// Also derives from the empty base, so booster subclasses still fit any benefitData field.
    /// </summary>
    public class PaymentPageTemplateBenefitBoosterDataDto : PaymentPageTemplateBenefitDataDto
    {
        public double duration;
    }
}
