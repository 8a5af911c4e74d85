/*
 * Amount-based benefit that adds an integer Delta. Both constructors use the base's parameterless
 * constructor, so Amount, discounts and flags stay zero or false, and the SKU data reports an
 * amount of zero.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateAdditionalGiftCardModel : PaymentPageTemplateBenefitDataAmountBase
    {
        public static readonly PaymentPageTemplateAdditionalGiftCardModel Empty = new PaymentPageTemplateAdditionalGiftCardModel();

        public int Delta { get; }

        public PaymentPageTemplateAdditionalGiftCardModel()
        {
        }

        public PaymentPageTemplateAdditionalGiftCardModel(int delta)
        {
            Delta = delta;
        }
    }
}
