/*
 * Holds an extra time value for a hidden object benefit; the code fixes no unit for it. SKU data
 * comes from the base, and Empty leaves the value at zero.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel : PaymentPageTemplateBenefitDataModelBase
    {
        public readonly long ExtraTime;

        private PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel()
        {

        }

        public PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel(long extraTime)
        {
            ExtraTime = extraTime;
        }

        public static readonly PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel Empty = new PaymentPageTemplateBenefitDataHiddenObjectExtraTimeModel();
    }
}
