/*
 * Fills one benefit slot of the holder view with a doors-tickets entry. Customize reads the typed
 * data from the benefit model and stops with a logged error when it is null or Empty. Otherwise it
 * sets the icon. For the Small layout it then writes only the ticket amount. For every other
 * layout it puts the amount on the upper line and a singular or plural label on the lower line.
 */
using XLog;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    using PaymentPageTemplate.API.Model;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.API.View.Benefits;

    public class PaymentPageTemplateBenefitDoorsTicketsCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitDoorsTicketsCustomizer(IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            var model = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataDoorsTicketsModel>();

            // A missing payload and the type's Empty marker are both rejected before any view
            // call, so this position gets no icon, amount or text.
            if (model == null || model == PaymentPageTemplateBenefitDataDoorsTicketsModel.Empty)
            {
                Log.Error("Wrong benefit data for Doors Tickets key benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplateBenefitIconType.DoorsTickets);

            if (viewType == PaymentPageTemplateBenefitViewType.Small)
            {
                _view.SetAmount(positionId, model.TicketsAmount.ToString());
                
                return;
            }

            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, model.TicketsAmount.ToString());
            // Only amounts above 1 take the plural label. An amount of 2 picks
            // Line1DoorsTicketsTicketsText, while 1 and also 0 fall to the singular
            // Line1DoorsTicketsTicketText.
            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, model.TicketsAmount > 1 ? textTemplate.Line1DoorsTicketsTicketsText : textTemplate.Line1DoorsTicketsTicketText);
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitDoorsTicketsCustomizer));
    }
}
