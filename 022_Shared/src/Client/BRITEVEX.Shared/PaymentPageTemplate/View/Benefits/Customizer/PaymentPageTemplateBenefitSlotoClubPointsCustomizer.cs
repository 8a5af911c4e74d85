/*
 * Fills one benefit slot of the holder view for a club-points benefit. It reads the typed data
 * from the model and rejects missing data. It then sets the icon and, depending on the view size,
 * the points count and a caption. Each call writes only to the slot given by positionId, so one
 * customizer can serve several slots.
 */
#region

using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using Evtero.Ext;
using XLog;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateBenefitSlotoClubPointsCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitSlotoClubPointsCustomizer(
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
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataSlotoClubModel>();

            // Null and the Empty sentinel both count as no data: the error is logged and nothing
            // is written to the slot, not even the icon.
            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataSlotoClubModel.Empty)
            {
                Log.Error("Wrong benefit data for Sloto Club Points key benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.SlotoClubPoints);

            // Any view type other than Small gets the points count in the upper text line; a Small
            // slot shows only the icon.
            if (viewType != PaymentPageTemplateBenefitViewType.Small)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper,
                    benefitData.Points.ToCommaSeparatedString());
            }

            // The lower caption has a Big variant and a Middle variant; any other view type gets
            // no caption.
            if (viewType == PaymentPageTemplateBenefitViewType.Big)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower,
                    textTemplate.Line1SlotoClubPointsBigText);
            }
            else if (viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower,
                    textTemplate.Line1SlotoClubPointsMiddleText);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSlotoClubPointsCustomizer");
    }
}
