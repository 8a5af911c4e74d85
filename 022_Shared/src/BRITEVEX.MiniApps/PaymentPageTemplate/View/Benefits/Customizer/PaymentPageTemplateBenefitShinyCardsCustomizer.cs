/*
 * Fills one benefit slot with a shiny-cards entry, read through the same data model the Sloto
 * Cards customizer uses. After the null or Empty check, it always sets the icon and the
 * comma-formatted total count. Text then depends on the layout: Big gets one middle line, Middle
 * gets an upper and a lower line, and any other layout, such as Small, gets no text.
 */
using Evtero.Ext;
using XLog;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    using PaymentPageTemplate.API.Model;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.API.View.Benefits;

    public class PaymentPageTemplateBenefitShinyCardsCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitShinyCardsCustomizer(IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            var model = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataSlotoCardsModel>();

            if (model == null || model == PaymentPageTemplateBenefitDataSlotoCardsModel.Empty)
            {
                Log.Error("Wrong benefit data for Shiny Cards key benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplateBenefitIconType.ShinyCards);
            // The amount is set before the layout branches, so every layout, Small included, shows
            // the total count.
            _view.SetAmount(positionId, model.TotalCount.ToCommaSeparatedString());

            if (viewType == PaymentPageTemplateBenefitViewType.Big)
            {
                // The plural middle text is used only when TotalCount exceeds 1; a count of 1 or 0
                // takes the singular text.
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Middle, model.TotalCount > 1 ? textTemplate.Line2ShinyCardsMiddleText : textTemplate.Line2ShinyCardMiddleText);
                return;
            }

            if (viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0ShinyCardsBigText);
                // The same above-1 rule picks between the plural and singular lower texts.
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, model.TotalCount > 1 ? textTemplate.Line1ShinyCardsText : textTemplate.Line1ShinyCardText);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitShinyCardsCustomizer));
    }
}
