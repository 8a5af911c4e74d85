/*
 * Fills one benefit slot for a bucks benefit, formatting its amount with a fractional formatter.
 * Big and Middle slots place that amount differently. Big writes it as the upper text line above a
 * single caption, while Middle moves it to the amount field and splits the caption over two lines.
 * Small slots get only the icon.
 */
#region

using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using Evtero.Ext;
using XLog;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateSlotoBucksBenefitCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateSlotoBucksBenefitCustomizer(
            IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(
            PaymentPageTemplateBenefitModel benefitModel,
            IPaymentPageTemplateBenefitText textTemplate,
            PaymentPageTemplateBenefitViewType viewType,
            int positionId)
        {
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataSlotoBucksModel>();

            // Null or Empty data is logged and no view call is made.
            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataSlotoBucksModel.Empty)
            {
                Log.Error("Wrong benefit data for Sloto Bucks key benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.SlotoBucks);

            if (viewType == PaymentPageTemplateBenefitViewType.Big)
            {
                // Both branches use the same fractional formatter, so Big and Middle show the same
                // amount string.
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper,
                    benefitData.Amount.ToCommaSeparatedStringWithFractional());
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower,
                    textTemplate.Line1SlotoBucksText);
            }
            else if (viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                _view.SetAmount(positionId, benefitData.Amount.ToCommaSeparatedStringWithFractional());
                // In Middle the upper and lower lines carry the two halves of the label instead of
                // the number.
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0SlotoText);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1BucksText);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateSlotoBucksBenefitCustomizer");
    }
}
