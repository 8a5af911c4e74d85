/*
 * Lets callers pass a PaymentType, instead of its integer value, to GetPaymentRewards.
 */
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.ExtraPicksIndication.Model;

namespace BRITEVEX.Shared.ExtraPicksIndication.Service
{
    public static class ExtraPicksIndicationServiceExtensions
    {
        public static Task<PaymentExtraPickModel> GetPaymentRewards(this IExtraPicksIndicationService service, PaymentType paymentPageType, int[] optionIds)
        {
            // The enum's underlying number is sent as is, so renumbering PaymentType changes the
            // value sent.
            return service.GetPaymentRewards((int)paymentPageType, optionIds);
        }
    }
}
