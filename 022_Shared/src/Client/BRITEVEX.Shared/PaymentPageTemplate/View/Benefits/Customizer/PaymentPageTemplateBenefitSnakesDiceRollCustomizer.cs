/*
 * Fills one benefit slot of the holder view for a dice-roll benefit. It fetches the dice-roll data
 * from the benefit model and logs and stops if it is absent. Otherwise it sets the icon and the
 * roll amount for every size. It then adds two text lines whose wording depends on whether the
 * slot is Big or Middle.
 */
#region

using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using Evtero.Ext;
using XLog;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateBenefitSnakesDiceRollCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitSnakesDiceRollCustomizer(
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
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataSnakesDiceRollModel>();

            // Null or the Empty sentinel aborts before any view call, so a bad model leaves the
            // slot as it was.
            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataSnakesDiceRollModel.Empty)
            {
                Log.Error("Wrong benefit data for Snakes & Ladders Dice Roll key benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.SnakesDiceRoll);
            // The amount goes in the dedicated amount field for all view types, including Small,
            // instead of in a text line.
            _view.SetAmount(positionId, benefitData.Amount.ToCommaSeparatedString());
            
            // Upper and lower lines are both fixed template texts; Small and any other view type
            // keep only the icon and amount.
            if (viewType == PaymentPageTemplateBenefitViewType.Big)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0SnakesDiceRollBigText);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1SnakesDiceRollBigText);
            }
            else if (viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0SnakesDiceRollMiddleText);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1SnakesDiceRollMiddleText);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitSnakesDiceRollCustomizer");
    }
}
