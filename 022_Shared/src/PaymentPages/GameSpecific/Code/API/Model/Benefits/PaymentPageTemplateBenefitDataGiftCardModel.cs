/*
 * Stores a coupon type identifier for a gift card benefit. The identifier is not passed into SKU
 * data, which comes from the base, and Empty carries an identifier of zero.
 */
namespace PaymentPageTemplate.API.Model.Benefits
{
    public class PaymentPageTemplateBenefitDataGiftCardModel : PaymentPageTemplateBenefitDataModelBase
    {
        public readonly int CouponTypeId;
        
        private PaymentPageTemplateBenefitDataGiftCardModel()
        {
        }

        public PaymentPageTemplateBenefitDataGiftCardModel(int couponTypeId)
        {
            CouponTypeId = couponTypeId;
        }
        public static readonly PaymentPageTemplateBenefitDataGiftCardModel Empty = new PaymentPageTemplateBenefitDataGiftCardModel();
    }
}
