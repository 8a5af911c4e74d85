using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Payments.API.Contracts.Benefits
{
    /// <summary>
    /// The flow's calls as the callers that name no dialog nor parameters make them (BuyGoldenSpinController,
    /// LottoBonusPremiumController): the page asked with no additional parameters, the impression and the cancel
    /// tracked for the flow's main dialog, which has no name of its own (an empty one, as the flow's failure event has).
    /// </summary>
    public static class ExtraBenefitsFlowExtensions
    {
        public static Task<bool> GetPaymentPage(this IExtraBenefitsFlow flow, PaymentPageType type)
        {
            return flow.GetPaymentPage(type, new KeyValuePair<string, string>[0]);
        }

        public static void TrackImpressionSuccess(this IExtraBenefitsFlow flow)
        {
            flow.TrackImpressionSuccess(string.Empty);
        }

        public static void TrackUserActionCanceled(this IExtraBenefitsFlow flow)
        {
            flow.TrackUserActionCanceled(string.Empty);
        }
    }
}
