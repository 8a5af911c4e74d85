/*
 * Fills one benefit slot with an extra-picks entry. After rejecting null or Empty data with a
 * logged error, it converts the pick amount to an int. It shows that number with the icon on every
 * layout. For layouts other than Small it also writes a fixed upper line and a lower line that
 * StringUtils.HandlePlural picks from two template texts.
 */
using Evtero.Dev;
using PaymentPageTemplate.API.View.Benefits;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    using Evtero.Ext;
    using PaymentPageTemplate.API.Model;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.API.View.Benefits;
    using SYDENOR.Common.Utils;

    public class PaymentPageTemplateBenefitExtraPicksCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitExtraPicksCustomizer(IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            PaymentPageTemplateBenefitDataExtraPicksModel model = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataExtraPicksModel>();

            if (model == null || model == PaymentPageTemplateBenefitDataExtraPicksModel.Empty)
            {
                Log.Error("Wrong benefit data for Blast Extra Picks key benefit");
                return;
            }

            // The int value drives both the displayed amount and the plural choice, so the two
            // always agree.
            int amount = (int)model.PickAmount;

            _view.SetIcon(positionId, PaymentPageTemplateBenefitIconType.ExtraPicks);
            // The amount is set before the Small check, so even the Small layout shows the pick
            // count.
            _view.SetAmount(positionId, amount.ToCommaSeparatedString());
            
            if (viewType == PaymentPageTemplateBenefitViewType.Small)
            {
                return;
            }

            // The amount is passed in with the two template texts, the "Pick" one first and the
            // "Picks" one second.
            string pick = StringUtils.HandlePlural(amount, textTemplate.Line1XBlastExtraPicksPickText, textTemplate.Line1XBlastExtraPicksPicksText);

            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0XBlastExtraPicksExtraText);
            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, pick);
        }
    }
}
