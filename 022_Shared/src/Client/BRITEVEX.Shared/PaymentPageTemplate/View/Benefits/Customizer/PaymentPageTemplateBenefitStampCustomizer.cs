/*
 * Fills one benefit slot for a stamp benefit, sending regular stamps and all other stamp types
 * down separate paths that differ in icon and text lines. Customize validates the stamp data and
 * dispatches, and both helpers write the amount only when more than one stamp is granted.
 * StampCustomizerUtils is a separate static helper that turns a bonus multiplier into a whole
 * percentage string.
 */
#region

using System.Globalization;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using Evtero.Ext;
using XLog;
using BenefitStampType = BRITEVEX.StampCards.Api.StampType;

#endregion

namespace PaymentPageTemplate.View.Benefits.Customizer
{
    public class PaymentPageTemplateBenefitStampCustomizer : IPaymentPageTemplateBenefitCustomizer
    {
        private readonly IPaymentPageTemplateBenefitsHolderView _view;

        public PaymentPageTemplateBenefitStampCustomizer(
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
            var benefitData = benefitModel.GetBenefitData<PaymentPageTemplateBenefitDataStampModel>();

            // No data or the Empty sentinel is logged and nothing is drawn.
            if (benefitData == null || benefitData == PaymentPageTemplateBenefitDataStampModel.Empty)
            {
                Log.Error("Wrong benefit data for Stamp It benefit");
                return;
            }

            // Only Regular takes the regular path; any other StampType value is drawn as a golden
            // stamp.
            if (benefitData.Type == BenefitStampType.Regular)
                CustomizeRegularStamp(benefitData, textTemplate, viewType, positionId);
            else
                CustomizeGoldenStamp(benefitData, textTemplate, viewType, positionId);
        }

        private void CustomizeRegularStamp(PaymentPageTemplateBenefitDataStampModel stampsData, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.StampIt);
            // A single stamp shows no number: Amount 1 gives an empty amount, while Amount 3 gives
            // its comma-separated form.
            _view.SetAmount(positionId, stampsData.Amount > 1 ? stampsData.Amount.ToCommaSeparatedString() : string.Empty);

            // Regular stamps use the middle text line, shown for every view type except Small.
            if (viewType != PaymentPageTemplateBenefitViewType.Small)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Middle, textTemplate.Line0StampItText);
            }
        }

        private void CustomizeGoldenStamp(PaymentPageTemplateBenefitDataStampModel stampsData, IPaymentPageTemplateBenefitText textTemplate, PaymentPageTemplateBenefitViewType viewType, int positionId)
        {
            _view.SetIcon(positionId, PaymentPageTemplate.API.Model.PaymentPageTemplateBenefitIconType.GoldenStamp);
            _view.SetAmount(positionId, stampsData.Amount > 1 ? stampsData.Amount.ToCommaSeparatedString() : string.Empty);

            // Golden stamps use the upper and lower lines instead, and only in Big and Middle
            // slots.
            if (viewType == PaymentPageTemplateBenefitViewType.Big || viewType == PaymentPageTemplateBenefitViewType.Middle)
            {
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Upper, textTemplate.Line0GoldenStampText);
                _view.SetText(positionId, PaymentPageTemplateBenefitTextLineId.Lower, textTemplate.Line1GoldenStampText);
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateBenefitStampCustomizer");
    }

    public class StampCustomizerUtils
    {
        /// <summary>
        /// Converts a multiplier into the extra percent it adds, rounded up: 1.25 gives "25" and
        /// 1.333 gives "34".
        /// </summary>
        public static string ToPercentAmount(double bonusMultiplier)
        {
            // Values below 1 are clamped, so 0.8 or a negative input yields "0" rather than a
            // negative percent.
            bonusMultiplier = System.Math.Max(bonusMultiplier, 1);

            // The subtraction and scaling run in decimal so that binary rounding does not push a
            // value like 1.1 up to 11. Invariant culture keeps the output free of locale
            // formatting.
            return ((double)System
                .Math
                .Ceiling(((decimal)bonusMultiplier - 1) * 100))
                .ToString(CultureInfo.InvariantCulture);
        }
    }
}
