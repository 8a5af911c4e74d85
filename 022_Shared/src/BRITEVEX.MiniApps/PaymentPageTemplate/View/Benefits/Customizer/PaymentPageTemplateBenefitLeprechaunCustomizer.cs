/*
 * Fills one benefit slot with a Leprechaun entry whose upper line shows a percentage. After
 * rejecting null or Empty data, it sets the icon and writes both text lines. The view type is
 * never checked, so Small layouts get the same text as larger ones.
 */
using XLog;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    using PaymentPageTemplate.API.Model;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.API.View.Benefits;

    public class PaymentPageTemplateBenefitLeprechaunCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitLeprechaunCustomizer(IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            var model = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataLeprechaunModel>();

            if (model == null || model == PaymentPageTemplateBenefitDataLeprechaunModel.Empty)
            {
                Log.Error("Wrong benefit data for Leprechaun benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplateBenefitIconType.Leprechaun);

            // The multiplier is scaled to a percent, and the int cast drops any fraction toward
            // zero. For example, 1.5 becomes 150 and 0.256 gives 25.6, which becomes 25.
            int percentValue = (int)(model.BaseMultiplier * 100);

            // string.Format puts percentValue into the template's {0} placeholder. A template that
            // references {1} or higher throws FormatException here.
            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, string.Format(textTemplate.Line0LeprechaunBenefitText, percentValue));
            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1LeprechaunBenefitText);
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitLeprechaunCustomizer));
    }
}
