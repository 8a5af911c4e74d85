/*
 * Fills one benefit slot with a gift-card entry. After rejecting null or Empty data with a logged
 * error, it looks up the coupon kind for the coupon type ID. That lookup only serves to log an
 * unknown ID. It then asks the view for the gift-card icon matching that ID. For every layout
 * except Small it writes two fixed lines from the text template.
 */
using BRITEVEX.Shared.API.Model.Gifts;
using XLog;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    using PaymentPageTemplate.API.Model;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.API.View.Benefits;

    public class PaymentPageTemplateBenefitGiftCardCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitGiftCardCustomizer(IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            PaymentPageTemplateBenefitDataGiftCardModel model = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataGiftCardModel>();

            if (model == null || model == PaymentPageTemplateBenefitDataGiftCardModel.Empty)
            {
                Log.Error("Wrong benefit data for Gift Card benefit");
                return;
            }

            // An unknown coupon kind is only logged and does not end the method, so the icon is
            // still requested with the same ID and the text lines are still written.
            if (CouponKind.GetCouponKindById(model.CouponTypeId) == null)
            {
                Log.Error($"The Gift Card coupon kind with ID {model.CouponTypeId} is not exists.");
            }

            _view.SetGiftCardIcon(positionId, model.CouponTypeId);

            // The Small layout keeps the icon alone; no text lines are set for this position.
            if (viewType == PaymentPageTemplateBenefitViewType.Small)
            {
                return;
            }

            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0GiftCardText);
            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1GiftCardText);
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitGiftCardCustomizer));
    }
}
