/*
 * Fills one benefit slot for a time-booster benefit. After validating the data it sets the icon.
 * For Small slots it puts the count in the amount field; otherwise it writes the count as the
 * upper text line and adds a lower line whose wording depends on both the size and the count. Big
 * slots get the full wording and Middle slots a short form, each with singular and plural
 * variants.
 */
#region

using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using SYDENOR.Common.Utils;
using Evtero.Ext;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateHiddenObjectTimeBoostersBenefitCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateHiddenObjectTimeBoostersBenefitCustomizer(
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
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel>();

            // Null or Empty data is logged through Evtero.Dev and nothing is written.
            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataHiddenObjectTimeBoostersModel.Empty)
            {
                Evtero.Dev.Log.Error("Wrong benefit data for HiddenObject time boosters key benefit");
                return;
            }

            var boostersAmount = (int) benefitData.Amount;

            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.HiddenObjectTimeBoosters);

            // Small slots get the amount field with comma formatting and no text lines.
            if (viewType == PaymentPageTemplateBenefitViewType.Small)
            {
                _view.SetAmount(positionId, boostersAmount.ToCommaSeparatedString());
            }
            else
            {
                // Every non-Small size writes the unformatted number here, before the size check
                // below decides the lower line.
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, boostersAmount.ToString());

				// A view type other than Big or Middle keeps the number but gets no lower line.
				if (viewType == PaymentPageTemplateBenefitViewType.Big)
                {
                    var line1Text = StringUtils.HandlePlural(boostersAmount, textTemplate.Line1HiddenObjectTimeBoosterText, textTemplate.Line1HiddenObjectTimeBoostersText);
                    _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, line1Text);
                }
                else if (viewType == PaymentPageTemplateBenefitViewType.Middle)
                {
                    // Middle uses the Short template texts, and the singular or plural choice
                    // still depends on boostersAmount.
                    var line1Text = StringUtils.HandlePlural(boostersAmount, textTemplate.Line1HiddenObjectTimeBoosterShortText, textTemplate.Line1HiddenObjectTimeBoostersShortText);
                    _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, line1Text);
                }
            }
        }
    }
}
