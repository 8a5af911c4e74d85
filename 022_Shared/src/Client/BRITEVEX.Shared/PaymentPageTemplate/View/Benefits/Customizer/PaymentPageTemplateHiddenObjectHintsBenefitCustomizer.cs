/*
 * Fills one benefit slot for a hints benefit, showing the hint count either as a badge or as text
 * with singular or plural wording. Missing data is reported through the shared Evtero.Dev log and
 * leaves the slot unchanged.
 */
#region

using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using SYDENOR.Common.Utils;
using Evtero.Ext;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateHiddenObjectHintsBenefitCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateHiddenObjectHintsBenefitCustomizer(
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
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataHintsModel>();

            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataHintsModel.Empty)
            {
                Evtero.Dev.Log.Error("Wrong benefit data for HiddenObject hints key benefit");
                return;
            }

            // The count is converted to int once, so the badge and the wording use the same value.
            var hintsAmount = (int) benefitData.HintsAmount;

            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.HiddenObjectHints);

            // Small slots show the count in the amount field with comma formatting and no words.
            if (viewType == PaymentPageTemplateBenefitViewType.Small)
            {
                _view.SetAmount(positionId, hintsAmount.ToCommaSeparatedString());
            }
            else
            {
                // HandlePlural chooses between the Hint and Hints template texts by the count.
                // Every non-Small size, not just Big and Middle, gets the plain unformatted number
                // in the upper line.
                var line1Text = StringUtils.HandlePlural(hintsAmount, textTemplate.Line1HiddenObjectHintText, textTemplate.Line1HiddenObjectHintsText);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, hintsAmount.ToString());
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, line1Text);
            }
        }
    }
}
