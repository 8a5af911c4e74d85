/*
 * Fills one benefit slot with a collect-all entry. The collect-all data is read only to confirm it
 * exists and is not Empty; otherwise an error is logged and the method stops. None of its values
 * are shown. The method sets the collect-all icon and, for every layout but Small, writes two
 * fixed template lines.
 */
using PaymentPageTemplate.API.View.Benefits;
using XLog;

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    using PaymentPageTemplate.API.Model;
    using PaymentPageTemplate.API.Model.Benefits;
    using PaymentPageTemplate.API.View.Benefits;
    using SYDENOR.Common.UI;

    public class PaymentPageTemplateBenefitCollectAllCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitCollectAllCustomizer(IPaymentPageTemplateBenefitsHolderView view)
        {
            _view = view;
        }

        public void Customize(PaymentPageTemplateBenefitModel benefitModel, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            var model = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataCollectAllModel>();

            // The check runs before any view call, so rejected data leaves this position without
            // an icon or text.
            if (model == null || model == PaymentPageTemplateBenefitDataCollectAllModel.Empty)
            {
                Log.Error("Wrong benefit data for collect all benefit");
                return;
            }

            _view.SetIcon(positionId, PaymentPageTemplateBenefitIconType.CollectAll);

            // The Small layout keeps the icon only.
            if (viewType == PaymentPageTemplateBenefitViewType.Small)
            {
                return;
            }

            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0CollectAllText);
            _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1CollectAllText);
        }

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentPageTemplateBenefitCollectAllCustomizer));
    }
}
