/*
 * Shorthand overloads for IExtraBenefitsFlow. They request a payment page with no extra key-value
 * pairs, and report impression success or a cancelled user action with an empty string as the text
 * argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Payments.API.Contracts.Benefits
{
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
