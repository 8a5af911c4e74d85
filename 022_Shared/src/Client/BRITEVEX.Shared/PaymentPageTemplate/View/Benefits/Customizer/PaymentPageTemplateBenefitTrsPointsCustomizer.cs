/*
 * Fills one benefit slot for a points benefit. It takes the points data from the benefit model and
 * logs and leaves the slot alone when the data is missing. Otherwise it sets the icon, puts the
 * amount in the upper text line and picks a Big or Middle caption for the lower line. Small slots
 * end up showing only the icon.
 */
#region

using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using Evtero.Ext;
using XLog;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateBenefitTrsPointsCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitTrsPointsCustomizer(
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
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataTrsPointsModel>();

            // Null and the Empty sentinel are treated the same, and neither reaches the view.
            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataTrsPointsModel.Empty)
            {
                Log.Error("Wrong benefit data for Trs Points key benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.TrsPoints);

            // The amount is written as text rather than through SetAmount, for every view type but
            // Small.
            if (viewType != PaymentPageTemplateBenefitViewType.Small)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper,
                    benefitData.Amount.ToCommaSeparatedString());
            }

            // Big and Middle each have their own caption; other view types get none.
            if (viewType == PaymentPageTemplateBenefitViewType.Big)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower,
                    textTemplate.Line1TrsPointsBigText);
            }
            else if (viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower,
                    textTemplate.Line1TrsPointsMiddleText);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitTrsPointsCustomizer");
    }
}
