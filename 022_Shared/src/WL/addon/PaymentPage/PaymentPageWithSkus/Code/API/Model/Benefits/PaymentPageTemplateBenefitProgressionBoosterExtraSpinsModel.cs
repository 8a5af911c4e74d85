/*
 * Holds an extra spin count, with milestone and task identifiers, for a progression booster. None
 * of these reach SKU data, which comes from the base. The only constructor requires all three, so
 * Empty passes zero and empty strings.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModel : PaymentPageTemplateBenefitDataModelBase
    {
        public static readonly PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModel Empty = new PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModel(0, string.Empty, string.Empty);

        public readonly int ExtraSpins;
        public readonly string Milestone;
        public readonly string TaskId;

        public PaymentPageTemplateBenefitProgressionBoosterExtraSpinsModel(int extraSpins, string milestone, string taskId)
        {
            ExtraSpins = extraSpins;
            Milestone = milestone;
            TaskId = taskId;
        }
    }
}
