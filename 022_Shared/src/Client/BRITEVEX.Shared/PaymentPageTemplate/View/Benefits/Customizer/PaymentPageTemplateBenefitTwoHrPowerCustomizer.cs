/*
 * Fills one benefit slot for a two-hour power benefit, which carries no amount. After validating
 * the data it sets the icon. For Big or Middle slots it then writes two fixed template text lines
 * chosen by size, leaving Small slots with the icon alone.
 */
#region

using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using XLog;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateBenefitTwoHrPowerCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitTwoHrPowerCustomizer(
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
            // The data is fetched only to check that it exists; none of its values are read below.
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataTwoHrPowerModel>();

            // Null or Empty data is logged and the method returns before touching the view.
            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataTwoHrPowerModel.Empty)
            {
                Log.Error("Wrong benefit data for two hr power benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.TwoHrPower);

            // Both lines come straight from the template, with separate Big and Middle wording.
            if (viewType == PaymentPageTemplateBenefitViewType.Big)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0TwoHrPowerBigText);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1TwoHrPowerBigText);
            }
            else if (viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0TwoHrPowerMiddleText);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1TwoHrPowerMiddleText);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitTwoHrPowerCustomizer");
    }
}
